/*
 * Drives framed prints, the block and canvas reviews, the reviews of an already placed order, and
 * the pricing page. The helpers return command arrays that tests slice and join with Take, Skip,
 * Append and Concat, so a path can be stopped midway for a check or chained after another. Checks
 * read Run's screen text, the order in the app's OrderService and the fake server's State. Server
 * failures are made by stopping app.Api, after which each screen must show the titled error dialog
 * and no untitled one.
 */
using Autofac;
using MiroLia.Moblile.Shared.Services;
using SkiaSharp;
using Xunit;

namespace MiroLia.Tests;

/// <summary>Framed prints, the per-product order reviews and the pricing page (issue 8, jobs 3, 5, 6).</summary>
public class FramesTests
{
    /// <summary>From Home: a frame (row 0 white, 1 black) in an orientation (row 0 portrait, 1 landscape), photo picked and cropped.</summary>
    static string[] Frame(int frame, int orientation) => new[] { "item listView 3", $"item listView {frame}", $"item listView {orientation}",
        "tap imageButton", "item imagePickerList 0", "tap btn_crop", "tap continueButton" };

    /// <summary>From Home: a block (row 1) or canvas (row 2) of the first size, portrait, then its review's continue (the Cart).</summary>
    static string[] Product(int row) => new[] { $"item listView {row}", "tap btnContinue", "item listview 0", "item listView 0",
        "tap imageButton", "item imagePickerList 0", "tap btn_crop", "tap continueButton", "tap continueButton" };

    /// <summary>
    /// From the cart: signs in as Mary, fills and saves the ship-to address; the checkout cart then
    /// places the order, the server's first, with id 1.
    /// </summary>
    static string[] Checkout => new[] { "tap checkoutButton", "type loginEmailTextInputEditText mary@example.com",
        "type loginPasswordTextInputEditText Secret123", "tap signInButton", "type ship_address_line1_edit_text 1 Main St",
        "type ship_city_edit_text Dublin", "type ship_postcode_edit_text D01", "type ship_country_edit_text Ireland", "tap save_button" };

    [Fact]
    public void WhiteAndBlackFramesInBothOrientationsReachTheCart()
    {
        // A 1200x1500 image has the 4:5 shape of an 8" x 10" print.
        using var app = new OnDevice().Image("Camera/a.jpg", 1200, 1500);
        app.ToHome();
        // Take(3) stops after the frame and orientation are chosen, before any photo, when the
        // builder shows the frame's mockup.
        Assert.Contains("imageView: [@drawable/framed_print_mockup_white_portrait]", app.Run(Frame(0, 0).Take(3).ToArray()));
        // Skip(1) drops the Home step, because Add More Photos already returns to the frame
        // choice.
        var review = app.Run(Frame(0, 0).Skip(3).Append("tap addMorePhotosButton").Concat(Frame(1, 1).Skip(1)).ToArray());
        Assert.Contains("=== Framed Prints [SlectedPhotoBlocksReviewActivity]", review);
        Assert.Contains("orderitem_dimensions: \"8\" x 10\" White Frame\"", review);
        Assert.Contains("orderitem_dimensions: \"8\" x 10\" Black Frame\"", review);
        // Row 1 (black) stays at 1 when decremented, and row 0 (white) goes to 2, so three frames
        // in all.
        Assert.Contains("descriptionTextView: \"Framed Prints (3)\"", app.Run("tap selectedPrintsReviewListView 1 orderitem_decrqty", "tap selectedPrintsReviewListView 0 orderitem_addqty", "tap continueButton"));
        var frames = app.Run("item listView 0");
        // 2 × €22.95 = €45.90, and with the black frame that is €68.85; the total shown is €7.00
        // more.
        Assert.Contains("cost_title_text_view: \"8\" x 10\" White Frame    (2)\"\n  TextView cost_price_text_view: \"€45.90\"", frames);
        Assert.Contains("cost_title_text_view: \"8\" x 10\" Black Frame    (1)\"\n  TextView cost_price_text_view: \"€22.95\"", frames);
        Assert.Contains("totalTextView: \"€75.85\"", frames);
        var order = MiroLia.Mobile.Droid.App.Container.Resolve<OrderService>().GetOrder();
        // The order keeps the frames in the order they were added, as size codes.
        Assert.Equal(new[] { "8x10white", "8x10black" }, order.FramedPrints.Select(f => f.Size));
        Assert.All(order.FramedPrints, f => Assert.True(File.Exists(f.LocalFilePath)));

        // Signed out from a deep-linked Home meanwhile: the cart's frames row opens a review of no order, which shows an error.
        var error = app.Run("back", "start HomeActivity data=mirolia://open", "menu signOutNavigation", "dialog OK", "back", "item listView 0");
        Assert.Contains("--- dialog: Oops! ---", error);
        Assert.DoesNotContain("--- dialog ---", error);
    }

    [Fact]
    public void BlockAndCanvasReviewsFromTheCartTakeAPromoCode()
    {
        using var app = new OnDevice();
        // A canvas needs the large noisy image; the blocks use the same picture.
        Noise(app, "Camera/big.jpg");
        app.ToHome();
        app.Run(Product(1).Append("tap addProductsButton").Concat(Product(2)).ToArray());
        // BOGUS is rejected, and the block total stays at its price.
        var blocks = app.Run("item listView 0", "tap promoCodeButton", "type dialog BOGUS", "dialog VALIDATE");
        Assert.Contains("orderItemTitle: \"5\" x 7\"    (1)\"", blocks);
        Assert.Contains("totalTextView: \"€24.90\"", blocks);
        Assert.Contains("This promo code is not valid.", blocks);
        var canvas = app.Run("dialog OK", "back", "item listView 1", "tap promoCodeButton", "type dialog TENOFF", "dialog VALIDATE");
        // TENOFF takes €10.00 off, and the app's order keeps that discount.
        Assert.Contains("itemTextView: \"Discount\"\n  TextView itemValueTextView: \"- €10.00\"", canvas);
        Assert.Equal(10m, MiroLia.Mobile.Droid.App.Container.Resolve<OrderService>().GetOrder().Discount);
        // The canvas review's continue opens the upload screen.
        Assert.Contains("[PhotoBlockUploadActivity]", app.Run("tap continueButton"));

        // With the shop's server down, both reviews show an error.
        app.Api.StopAsync().Wait();
        // Two backs return to the cart; reopening each review now fails to fetch from the stopped
        // server.
        blocks = app.Run("back", "back", "item listView 0");
        Assert.Contains("--- dialog: Oops! ---", blocks);
        Assert.DoesNotContain("--- dialog ---", blocks);
        canvas = app.Run("dialog OK", "back", "item listView 1");
        Assert.Contains("--- dialog: Oops! ---", canvas);
        Assert.DoesNotContain("--- dialog ---", canvas);
    }

    [Fact]
    public void FrameReviewOfACheckedOutOrderTakesAPromoCodeToTheServer()
    {
        // The checked-out order's review is opened directly with its id as an extra.
        using var app = new OnDevice().Image("Camera/a.jpg", 1200, 1500);
        app.ToHome();
        app.Run(Frame(0, 0).Append("tap continueButton").Concat(Checkout).ToArray());
        var review = app.Run("start FramedPrintOrderReviewActivity orderId=1", "tap promoCodeButton", "type dialog BOGUS", "dialog VALIDATE");
        Assert.Contains("cost_title_text_view: \"8\" x 10\" White Frame    (1)\"", review);
        Assert.Contains("This promo code is not valid.", review);
        review = app.Run("dialog OK", "tap promoCodeButton", "type dialog SAVE20", "dialog VALIDATE");
        // 20% of €22.95 is €4.59; €22.95 − €4.59 + the €7.00 seen in the cart total gives €25.36.
        Assert.Contains("cost_price_text_view: \"- €4.59\"", review);
        Assert.Contains("totalTextView: \"€25.36\"", review);
        // This screen's continue id starts with a capital C.
        Assert.Contains("[PaymentActivity]", app.Run("tap ContinueButton"));
        var placed = app.State.Orders.Last();
        // The server's order records the coupon's id and the discount it gave.
        Assert.Equal((1, 4.59m), (placed.CouponId, placed.Discount));

        // Back on Check Out with a promo code and the shop's server down: Remove and Pay Now show errors.
        app.Run("back", "back", "back", "tap promoCodeButton", "type dialog SAVE20", "dialog VALIDATE");
        app.Api.StopAsync().Wait();
        // Removing a code with the server down shows its own titled dialog.
        Assert.Contains("--- dialog: Promo Code Error ---", app.Run("tap removeDiscountButton"));
        review = app.Run("dialog OK", "tap payNowButton");
        Assert.Contains("--- dialog: Oops! ---", review);
        Assert.DoesNotContain("--- dialog ---", review);
    }

    [Fact]
    public void PrintReviewOfACheckedOutOrderTakesAPromoCode()
    {
        using var app = new OnDevice().Image("Camera/a.jpg", 1200, 1500);
        app.ToHome();
        app.Run(new[] { "item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue", "tap btn_continue" }.Concat(Checkout).ToArray());
        // This review uses snake_case ids, unlike the frames review.
        var review = app.Run("start OrderReviewActivity orderId=1", "tap promo_code_button", "type dialog SAVE20", "dialog VALIDATE");
        Assert.Contains("item_title_text_view: \"6\" x 4\"    (1)\"", review);
        Assert.Contains("item_title_text_view: \"Discount\"\n  TextView item_price_text_view: \"- €0.07\"", review);
        Assert.Contains("total_text_view: \"€2.78\"", review);
        Assert.Contains("[CheckoutCartActivity]", app.Run("tap continue_button"));
        var placed = app.State.Orders.Single();
        Assert.Equal((1, 0.07m), (placed.CouponId, placed.Discount));
    }

    [Fact]
    public void PricingShowsTheCountrysPrices()
    {
        using var app = new OnDevice();
        // ToHome(2) chooses another country, whose prices are in pounds and whose pricing lists no
        // framed prints.
        app.ToHome(2);
        var pricing = app.Run("menu faqNavigation");
        Assert.Contains("itemTextView: \"6\" x 4\" Prints  (1 - 49)\"\n    TextView itemValueTextView: \"£0.30 each\"", pricing);
        Assert.Contains("itemTextView: \"12\" x 12\"\"\n    TextView itemValueTextView: \"£34.95\"", pricing);
        Assert.DoesNotContain("Framed Prints", pricing);
    }

    /// <summary>A noisy gallery JPEG, so that a canvas crop passes the app's 1000 KiB check.</summary>
    static void Noise(OnDevice app, string path)
    {
        // The folder is created here, since nothing else in this test has added a gallery image
        // yet.
        var file = Path.Combine(app.Device.Settings.StorageFolder, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        var random = new Random(1);
        using var bitmap = new SKBitmap(2400, 2400);
        bitmap.Pixels = Enumerable.Range(0, 2400 * 2400).Select(_ => new SKColor((uint)random.Next() | 0xFF000000)).ToArray();
        using var stream = File.Create(file);
        bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
    }
}
