using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using Xunit;

namespace MiroLia.Tests;

public class GreetingCardTests
{
    /// <summary>
    /// Sign-in steps typed when the flow asks for an account; the screen after the last step is the
    /// review, so callers use the returned screen as it.
    /// </summary>
    static readonly string[] SignIn = ["type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText Secret123", "tap signInButton"];

    /// <summary>
    /// Opens the promo dialog, types the code and presses VALIDATE, returning the next screen:
    /// either the review with the discount or an error dialog that the caller closes with "dialog
    /// OK".
    /// </summary>
    static string Promo(OnDevice app, string code) => app.Run("tap promoCodeButton", "type dialog " + code, "dialog VALIDATE");

    /// <summary>Prints in the cart, then a baby card on its own order: review, the address asked for, payment; the prints stay.</summary>
    [Fact]
    public void BabyCardBesidePrintsTakesAnAddressAndPaysItsOwnOrder()
    {
        using var app = new OnDevice().Image("Camera/a.jpg", 1800, 1200);
        app.ToHome();
        // Three list taps reach the gallery, then the first photo is picked and cropped, and the
        // two Continue taps pass the print review into the cart, so one 6x4 print waits there
        // before the card starts.
        app.Run("item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue", "tap btn_continue");
        // Opens the baby-card template list with its extras and picks the first template, whose
        // detail screen shows the name and price.
        var detail = app.Run("start GreetingCardTemplateListActivity TemplateCategoryId=1 greetingCardType=BabyCard", "item gridView1 0");
        Assert.Contains("\"Little Star\"", detail);
        Assert.Contains("\"€34.95\"", detail);

        // Only the name is filled before Continue, so the message names the birth date but not the
        // name.
        var missing = app.Run("tap orderCardButton", "type babyNameEditText Ava", "tap continueButton");
        Assert.DoesNotContain("name is required", missing);
        Assert.Contains("birth date is required", missing);

        app.Run("dialog OK", "type babyBirthDateEditText 01/02/2026", "type babyBirthTimeEditText 10:30", "type babyWeightEditText 3.2kg", "tap continueButton");
        var review = app.Run(SignIn);
        Assert.Contains("✓ 10 Cards with Envelopes", review);
        Assert.Contains("totalTextView: \"€22.90\"", review);
        // The second price option, recorded on the order as 20 cards, raises the total from €22.90
        // to €38.90.
        Assert.Contains("totalTextView: \"€38.90\"", app.Run("item priceListView 1"));
        Assert.Contains("This promo code is not valid.", Promo(app, "BOGUS"));
        app.Run("dialog OK");
        review = Promo(app, "SAVE20");
        // €6.99 is a fifth of €34.95, the detail-screen price, and €38.90 − €6.99 = €31.91.
        Assert.Contains("\"- €6.99\"", review);
        Assert.Contains("totalTextView: \"€31.91\"", review);

        var address = app.Run("tap continueButton");
        Assert.Contains("ship_to_address_line: \"Mary Murphy\"", address);
        Assert.Contains("[PaymentActivity]", app.Run("type ship_address_line1_edit_text 1 Main St", "tap save_button"));
        // The switch starts out declining, so this attempt fails; after Approve the retry
        // succeeds.
        Assert.Contains("Your card was declined.", app.Run("type cardNumberField 4242424242424242", "type expMonthField 12", "type expYearField 30", "type cvvField 123", "tap payNowButton"));
        Stripe.StripeTestSwitch.Approve();
        Assert.Contains("[PaymentConfirmedActivity]", app.Run("dialog OK", "tap payNowButton"));

        // Only the card order is on the server: complete, at the discounted total, shipping to the
        // line entered above.
        var order = Assert.Single(app.State.Orders);
        Assert.Equal((ProductCategory.GreetingCard, OrderStatus.Complete, 31.91m, "1 Main St"), (order.ProductCategory, order.OrderStatus, order.Total, order.Request.ShipToAddressLine1));
        Assert.Equal(20, ((MiroLia.Moblile.Shared.Dtos.GreetingCardOrderDto)order.Request).Quantity);
        Assert.All(app.State.Intents, i => Assert.Equal(31.91m, i.Amount));
        // The weight typed on the details form is stored among the card page's texts.
        Assert.Contains("3.2kg", Assert.Single(app.State.GreetingCards).Page.GreetingCardPageTexts.Select(t => t.Text));

        // After Done the prints are still in the cart and are priced alone: €0.35 for the print
        // plus €2.50 shipping is €2.85.
        Assert.Contains("titleTextView: \"Prints\"", app.Run("tap doneButton", "tap cartButton"));
        Assert.Contains("totalText: \"€2.85\"", app.Run("tap checkoutButton", "tap save_button"));
    }

    [Fact]
    public void WeddingCardListsMissingDetailsAndReviewRulesHoldAndLaterPrintsGetTheirOwnOrder()
    {
        using var app = new OnDevice();
        app.ToHome();
        app.Run("start GreetingCardTemplateListActivity TemplateCategoryId=2 greetingCardType=WeddingCard", "item gridView1 1", "tap orderCardButton");
        // A date that is no date counts as missing.
        var missing = app.Run("type herNameEditText Anna", "type dateMarriedEditText 31/02/2026", "tap continueButton");
        // The unfilled second name and the impossible date share one message, while the filled
        // first name is not listed.
        Assert.Contains("2nd partner's name is required", missing);
        Assert.Contains("Marriage date is required", missing);
        Assert.DoesNotContain("1st partner's name is required", missing);

        app.Run("dialog OK", "type hisNameEditText Ben", "type dateMarriedEditText 12/06/2026", "tap continueButton");
        Assert.Contains("totalTextView: \"€48.90\"", app.Run(SignIn));
        // FREESHIP takes €3.95 off, so €48.90 becomes €44.95.
        var freeShipping = Promo(app, "FREESHIP");
        Assert.Contains("totalTextView: \"€44.95\"", freeShipping);
        // Another price option drops the coupon's effect and brings its own shipping.
        var other = app.Run("item priceListView 1");
        Assert.DoesNotContain("Discount", other);
        Assert.Contains("totalTextView: \"€84.90\"", other);

        var texts = Assert.Single(app.State.GreetingCards).Page.GreetingCardPageTexts.Select(t => t.Text).ToList();
        Assert.Contains("Anna", texts);
        Assert.Contains("Ben", texts);

        // Prints added after the unpaid card go to an order of their own.
        app.Image("Camera/a.jpg", 1800, 1200).Run("back", "back", "back", "back", "item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue");
        Assert.Contains("titleTextView: \"Prints\"", app.Run("tap btn_continue"));
        // The order the app now holds has no greeting card, so the new prints were not joined to
        // the unpaid card order.
        Assert.Null(MiroLia.Mobile.Droid.App.Container.Resolve<OrderService>().GetOrder().GreeetingCard);

        // With the shop's server down, a template's details and then the template list show an error.
        app.Run("start GreetingCardTemplateListActivity TemplateCategoryId=2 greetingCardType=WeddingCard");
        app.Api.StopAsync().Wait();
        var error = app.Run("item gridView1 1");
        // The titled error dialog is shown, with no untitled dialog beside it.
        Assert.Contains("--- dialog: Opps! ---", error);
        Assert.DoesNotContain("--- dialog ---", error);
        error = app.Run("dialog OK", "start GreetingCardTemplateListActivity TemplateCategoryId=2 greetingCardType=WeddingCard");
        Assert.Contains("--- dialog: Opps! ---", error);
        Assert.DoesNotContain("--- dialog ---", error);
    }
}
