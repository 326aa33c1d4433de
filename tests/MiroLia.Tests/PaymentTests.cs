using ApiServer;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Enums;
using SkiaSharp;
using Xunit;

namespace MiroLia.Tests;

/// <summary>Upload, check out, payment and its confirmation, from one 6x4 print of a 2000x1000 photo.</summary>
public class PaymentTests
{
    /// <summary>
    /// Without these four fields Payment lists each one as missing.
    /// </summary>
    static readonly string[] card = { "type cardNumberField 4242424242424242", "type expMonthField 12", "type expYearField 2030", "type cvvField 123" };

    /// <summary>Prints in the cart, Checkout, sign in, Checkout, Save: the upload runs and opens Check Out.</summary>
    static string ToCheckOut(OnDevice app)
    {
        // Cropping 2000x1000 to 6:4 keeps the full 1000 height and a 1500 width, which the first
        // test checks on the uploaded file.
        app.Image("Camera/a.jpg", 2000, 1000).ToHome();
        return app.Run("item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue",
            "tap btn_continue", "tap checkoutButton", "type loginEmailTextInputEditText mary@example.com",
            "type loginPasswordTextInputEditText Secret123", "tap signInButton", "tap save_button");
    }

    /// <summary>
    /// The card fields are filled before the tap; the returned screen is whatever Pay Now leads to.
    /// </summary>
    static string Pay(OnDevice app) { app.Run(card); return app.Run("tap payNowButton"); }

    [Fact]
    public void UploadSendsTheCroppedPrintAndSubmitsTheOrderThenAZeroTotalWithACouponIsConfirmed()
    {
        using var app = new OnDevice();
        Assert.Contains("[CheckoutCartActivity]", ToCheckOut(app));
        var photo = Assert.Single(app.State.Photos);
        // The photo reached the server already cropped: 2000x1000 cut to 6:4 is 1500x1000.
        using (var codec = SKCodec.Create(photo.FilePath)) Assert.Equal(new SKSizeI(1500, 1000), codec.Info.Size);
        var order = Assert.Single(app.State.Orders);
        // Customer 1 is the signed-in account; 0.35 buys one 6x4 print, and shipping is 2.50.
        Assert.Equal((1, 0.35m, 2.50m), (order.CustomerId, order.ProductCosts, order.ShippingCosts));
        // The order's single print item refers to the uploaded photo's id.
        Assert.Equal(photo.Id, Assert.Single(((OrderMultiProductDto)order.Request).OrderPhotoPrintItems).ImageId);

        Assert.Contains("totalText: \"€0.00\"", app.Run("tap promoCodeButton", "type dialog FREEORDER", "dialog VALIDATE"));
        Assert.Contains("TextView: \"100%\"", app.Run("back"));
        // With a zero total, Save leads straight to confirmation without a payment screen.
        Assert.Contains("[PaymentConfirmedActivity]", app.Run("back", "tap save_button"));
        // The order completes at 0 with coupon 5 recorded, and no payment intent is created.
        Assert.Equal((OrderStatus.Complete, 0m, 5), (order.OrderStatus, order.Total, order.CouponId));
        Assert.Empty(app.State.Intents);
        Assert.Contains("(0 rows)", app.Run("tap doneButton", "tap cartButton"));
    }

    [Fact]
    public void CheckOutShowsTheCostsAndTakesAndRemovesPromoCodes()
    {
        using var app = new OnDevice();
        var screen = ToCheckOut(app);
        // One 6x4 print costs €0.35 plus €2.50 delivery, €2.85 in all, and the discount row is
        // absent while no code is applied.
        Assert.Contains("itemDescriptionLabel: \"6\" x 4\"    (1)", screen);
        Assert.Contains("productCostsText: \"€0.35\"", screen);
        Assert.Contains("deliveryCostsText: \"€2.50\"", screen);
        Assert.Contains("totalText: \"€2.85\"", screen);
        Assert.DoesNotContain("discountLayout", screen);

        Assert.Contains("This promo code is not valid.", app.Run("tap promoCodeButton", "type dialog NOPE", "dialog VALIDATE"));
        // The lowercase code is accepted; €0.07 is 20% of the €0.35 print, so €2.85 becomes €2.78,
        // and the promo button hides while a code is on.
        screen = app.Run("dialog OK", "tap promoCodeButton", "type dialog save20", "dialog VALIDATE");
        Assert.Contains("discountText: \"-€0.07\"", screen);
        Assert.Contains("totalText: \"€2.78\"", screen);
        Assert.DoesNotContain("promoCodeButton", screen);

        // Removing the code brings back the button and the full €2.85.
        screen = app.Run("tap removeDiscountButton");
        Assert.Contains("promoCodeButton", screen);
        Assert.DoesNotContain("discountLayout", screen);
        Assert.Contains("totalText: \"€2.85\"", screen);

        // TENOFF is worth more than the €0.35 of products, so only the €2.50 shipping is left; the
        // order records a discount of 0.35, the product cost, and coupon 2.
        Assert.Contains("totalText: \"€2.50\"", app.Run("tap promoCodeButton", "type dialog TENOFF", "dialog VALIDATE"));
        Assert.Contains("[PaymentActivity]", app.Run("tap payNowButton"));
        var order = Assert.Single(app.State.Orders);
        Assert.Equal((0.35m, 2.50m, 0.35m, 2), (order.ProductCosts, order.ShippingCosts, order.Discount, order.CouponId));

        // Signed out from a deep-linked Home meanwhile: back on Payment, paying shows an error and the button works again.
        app.Run("start HomeActivity data=mirolia://open", "menu signOutNavigation", "dialog OK", "back");
        // Signed out meanwhile, paying shows an error instead of completing.
        screen = Pay(app);
        Assert.Contains("--- dialog: Payment Error ---", screen);
        // The error dialog appears once and Pay Now stays enabled for another try.
        Assert.DoesNotContain("--- dialog ---", screen);
        Assert.DoesNotContain("(disabled)", screen);
    }

    [Fact]
    public void PaymentListsMissingFieldsShowsADeclineThenAnApprovedCardCompletesTheOrderAndDoneGoesHome()
    {
        using var app = new OnDevice();
        ToCheckOut(app);
        // The first tap goes from Check Out to Payment; the second, with nothing filled, lists all
        // four fields in this order, one per line.
        var screen = app.Run("tap payNowButton", "tap payNowButton");
        Assert.Contains("Missing Info", screen);
        Assert.Contains("Card Number Required\nExpiry Month Required\nExpiry Year Required\nCVC Number Required", screen);

        app.Run("dialog OK");
        app.Run(card);
        screen = app.Run("tap payNowButton");
        Assert.Contains("Payment Error", screen);
        Assert.Contains("Your card was declined.", screen);
        screen = app.Run("dialog OK");
        // After the decline Pay Now is enabled again and the order stays Pending.
        Assert.Contains("Button payNowButton: \"Pay Now\"", screen);
        Assert.DoesNotContain("(disabled)", screen);
        var order = Assert.Single(app.State.Orders);
        Assert.Equal(OrderStatus.Pending, order.OrderStatus);

        Stripe.StripeTestSwitch.Approve();
        Assert.Contains("[PaymentConfirmedActivity]", app.Run("tap payNowButton"));
        Assert.Equal(OrderStatus.Complete, order.OrderStatus);
        // Each recorded intent is for €2.85 in EUR and belongs to customer 1.
        Assert.All(app.State.Intents, i => Assert.Equal((2.85m, "EUR", 1), (i.Amount, i.CurrencyCode, i.CustomerId)));
        Assert.Contains("[HomeActivity]", app.Run("tap doneButton"));
        // Done goes Home, and the paid order no longer shows in the cart.
        Assert.Contains("(0 rows)", app.Run("tap cartButton"));
    }

    [Fact]
    public void AuthenticationReturnLinkChecksTheIntentAndBackFromConfirmedGoesHome()
    {
        using var app = new OnDevice();
        ToCheckOut(app);
        Stripe.StripeTestSwitch.RequireAuthentication(app.Endpoint + "result-payment");
        app.Run("tap payNowButton");
        Assert.Contains("WebView paymentWebView", Pay(app));
        // Returning with an intent that was never paid brings back Payment with an error, and the
        // order stays Pending.
        var screen = app.Run($"open {app.Endpoint}/result-payment?payment_intent=pi_test_1");
        Assert.Contains("[PaymentActivity]", screen);
        Assert.Contains("Authentication Failed", screen);
        var order = Assert.Single(app.State.Orders);
        Assert.Equal(OrderStatus.Pending, order.OrderStatus);

        app.Run("dialog OK");
        // Back past the first authentication page: its payment screen keeps the button off; Check Out opens a new one.
        Assert.Contains("Button payNowButton: \"Pay Now\" (disabled)", app.Run("back", "back"));
        // From Check Out, Pay Now opens a fresh payment screen.
        app.Run("back", "tap payNowButton");
        Assert.Contains("[PaymentAuthenticationActivity]", Pay(app));
        ShopApi.SetIntentPaid("pi_test_2");
        Assert.Contains("[PaymentConfirmedActivity]", app.Run($"open {app.Endpoint}/result-payment?payment_intent=pi_test_2"));
        Assert.Equal(OrderStatus.Complete, order.OrderStatus);
        // Back from the confirmation goes Home rather than into the finished payment flow.
        Assert.Contains("[HomeActivity]", app.Run("back"));
    }
}
