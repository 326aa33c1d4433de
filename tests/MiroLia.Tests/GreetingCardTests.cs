using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using Xunit;

namespace MiroLia.Tests;

public class GreetingCardTests
{
    static readonly string[] SignIn = ["type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText Secret123", "tap signInButton"];

    static string Promo(OnDevice app, string code) => app.Run("tap promoCodeButton", "type dialog " + code, "dialog VALIDATE");

    [Fact]
    public void BabyCardFromTemplateListThroughReviewToPayment()
    {
        using var app = new OnDevice();
        app.ToHome();
        var detail = app.Run("start GreetingCardTemplateListActivity TemplateCategoryId=1 greetingCardType=BabyCard", "item gridView1 0");
        Assert.Contains("\"Little Star\"", detail);
        Assert.Contains("\"20 Cards with Envelopes\"", detail);
        Assert.Contains("\"€34.95\"", detail);

        var missing = app.Run("tap orderCardButton", "type babyNameEditText Ava", "tap continueButton");
        Assert.Contains("--- dialog: Card Details ---", missing);
        Assert.DoesNotContain("name is required", missing);
        Assert.Contains("birth date is required", missing);
        Assert.Contains("weight is required", missing);

        app.Run("dialog OK", "type babyBirthDateEditText 01/02/2026", "type babyBirthTimeEditText 10:30", "type babyWeightEditText 3.2kg", "tap continueButton");
        var review = app.Run(SignIn);
        Assert.Contains("✓ 10 Cards with Envelopes", review);
        Assert.Contains("totalTextView: \"€22.90\"", review);
        Assert.Contains("totalTextView: \"€38.90\"", app.Run("item priceListView 1"));
        review = Promo(app, "SAVE20");
        Assert.Contains("\"- €6.99\"", review);
        Assert.Contains("totalTextView: \"€31.91\"", review);

        Assert.Contains("Please add a ship-to address", app.Run("tap continueButton"));
        // No card screen takes an address: a customer has one saved from an earlier checkout.
        MiroLia.Mobile.Droid.App.Container.Resolve<CustomerService>().AddAddress(new Address { Name = "Mary Murphy", AddressLine1 = "1 Main Street", CityTown = "Dublin", County = "Dublin", Postcode = "D01", Country = "Ireland" });
        Assert.Contains("[PaymentActivity]", app.Run("dialog OK", "tap continueButton"));
        Stripe.StripeTestSwitch.Approve();
        Assert.Contains("[PaymentConfirmedActivity]", app.Run("type cardNumberField 4242424242424242", "type expMonthField 12", "type expYearField 30", "type cvvField 123", "tap payNowButton"));

        var order = Assert.Single(app.State.Orders);
        Assert.Equal(ProductCategory.GreetingCard, order.ProductCategory);
        Assert.Equal(20, ((MiroLia.Moblile.Shared.Dtos.GreetingCardOrderDto)order.Request).Quantity);
        Assert.Equal(31.91m, order.Total);
        Assert.Equal(31.91m, Assert.Single(app.State.Intents).Amount);
        Assert.Equal(OrderStatus.Complete, order.OrderStatus);
        var texts = Assert.Single(app.State.GreetingCards).Page.GreetingCardPageTexts.Select(t => t.Text).ToList();
        Assert.Contains("Ava", texts);
        Assert.Contains("10:30", texts);
        Assert.Contains("3.2kg", texts);
    }

    [Fact]
    public void WeddingCardListsMissingDetailsAndReviewRulesHold()
    {
        using var app = new OnDevice();
        app.ToHome();
        app.Run("start GreetingCardTemplateListActivity TemplateCategoryId=2 greetingCardType=WeddingCard", "item gridView1 1", "tap orderCardButton");
        // A date that is no date counts as missing.
        var missing = app.Run("type herNameEditText Anna", "type dateMarriedEditText 31/02/2026", "tap continueButton");
        Assert.Contains("2nd partner's name is required", missing);
        Assert.Contains("Marriage date is required", missing);
        Assert.DoesNotContain("1st partner's name is required", missing);

        app.Run("dialog OK", "type hisNameEditText Ben", "type dateMarriedEditText 12/06/2026", "tap continueButton");
        Assert.Contains("totalTextView: \"€48.90\"", app.Run(SignIn));
        Assert.Contains("This promo code is not valid.", Promo(app, "BOGUS"));
        app.Run("dialog OK");
        var freeShipping = Promo(app, "FREESHIP");
        Assert.Contains("totalTextView: \"€44.95\"", freeShipping);
        // Another price option drops the coupon's effect and brings its own shipping.
        var other = app.Run("item priceListView 1");
        Assert.DoesNotContain("Discount", other);
        Assert.Contains("totalTextView: \"€84.90\"", other);

        var texts = Assert.Single(app.State.GreetingCards).Page.GreetingCardPageTexts.Select(t => t.Text).ToList();
        Assert.Contains("Anna", texts);
        Assert.Contains("Ben", texts);
    }
}
