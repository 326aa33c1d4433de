/*
 * Walks photo blocks and canvases from Home through the size list, orientation, picker, crop and
 * review into the cart, and one block order on through promo code and payment. Screen text from
 * Run is checked, along with the order in the app's OrderService and the fake server's photos,
 * orders and payment intents. Server failure is tested by stopping app.Api mid-test, after which
 * screens that fetch from it must show the titled error dialog.
 */
using ApiServer;
using Autofac;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.Entities;
using SkiaSharp;
using Xunit;

namespace MiroLia.Tests;

public class BlocksTests
{
    /// <summary>
    /// The review list's id; "tap" commands give it a row index and a child view id.
    /// </summary>
    const string Row = "selectedPrintsReviewListView";

    // From the size list: orientation, builder, the gallery's first image, crop, continue: the review.
    static string AddItem(OnDevice app, int size) =>
        app.Run($"item listview {size}", "item listView 0", "tap imageButton", "item imagePickerList 0", "tap btn_crop", "tap continueButton");

    /// <summary>
    /// Adds a 2400x3000 gallery image, goes Home and opens the block sizes (Home row 1) through its
    /// continue button.
    /// </summary>
    static string ToBlockSizes(OnDevice app)
    {
        app.Image("Camera/a.jpg", 2400, 3000).ToHome();
        return app.Run("item listView 1", "tap btnContinue");
    }

    [Fact]
    public void PhotoBlocksAreBuiltReviewedAndGoToCart()
    {
        using var app = new OnDevice();
        Assert.Contains("\"Price: €29.95\"", ToBlockSizes(app));
        app.Run("item listview 3", "item listView 0");
        // Continuing with no photo picked shows a dialog and stays on the builder.
        Assert.Contains("No Photo Selected", app.Run("tap continueButton"));
        var review = app.Run("dialog OK", "tap imageButton", "item imagePickerList 0", "tap btn_crop", "tap continueButton");
        Assert.Contains("[SlectedPhotoBlocksReviewActivity]", review);
        // Size row 3 is the 8" x 10" block.
        Assert.Contains("orderitem_dimensions: \"8\" x 10\"\"", review);
        Assert.Contains("orderitem_qty: \"2\"", app.Run($"tap {Row} 0 orderitem_addqty"));
        Assert.Contains("orderitem_qty: \"1\"", app.Run($"tap {Row} 0 orderitem_decrqty"));
        // A second decrement at quantity 1 leaves it at 1: the quantity never drops below one.
        Assert.Contains("orderitem_qty: \"1\"", app.Run($"tap {Row} 0 orderitem_decrqty"));
        app.Run("tap addMorePhotosButton");
        // A second block of size row 0 makes the review two rows.
        Assert.Contains("(2 rows)", AddItem(app, 0));
        Assert.Contains("Are you sure you want to delete this item?", app.Run($"tap {Row} 1 orderitem_deleteButton"));
        // Deletion waits for the confirmation; OK removes the row.
        Assert.Contains("(1 rows)", app.Run("dialog OK"));
        Assert.Contains("\"Photo Blocks  (1)\"", app.Run("tap continueButton"));
    }

    [Fact]
    public void CanvasCropUnder1000KiBIsRefused()
    {
        using var app = new OnDevice();
        // small.jpg is too small for a canvas crop; big.jpg is made below to pass the 1000 KiB
        // check.
        app.Image("Camera/small.jpg", 2400, 3000).ToHome();
        var big = Path.Combine(app.Device.Settings.StorageFolder, "Camera/big.jpg");
        using (var bitmap = new SKBitmap(1800, 1500))
        {
            var random = new Random(1);
            // Seed 1 makes the same noise every run, and OR-ing in 0xFF000000 keeps each pixel
            // opaque; noise keeps the JPEG large at quality 90.
            bitmap.Pixels = Enumerable.Range(0, 1800 * 1500).Select(_ => new SKColor((uint)random.Next() | 0xFF000000)).ToArray();
            using var stream = File.Create(big);
            bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
        }
        // The picker lists newest first, so dating big.jpg a day back puts it at row 1 and
        // small.jpg at row 0.
        File.SetLastWriteTimeUtc(big, DateTime.UtcNow.AddDays(-1));
        // Home row 2 is canvases.
        Assert.Contains("Canvas Print", app.Run("item listView 2", "tap btnContinue"));
        var refused = app.Run("item listview 0", "item listView 0", "tap imageButton", "item imagePickerList 0", "tap btn_crop");
        Assert.Contains("Image Too Small", refused);
        // A refused crop leaves no image on the builder's button.
        Assert.Contains("imageButton: (no image)", refused);
        // A later crop that is refused leaves the accepted one selected.
        Assert.Contains("Image Too Small", app.Run("dialog OK", "tap imageButton", "item imagePickerList 1", "tap btn_crop", "tap imageButton", "item imagePickerList 0", "tap btn_crop"));
        var review = app.Run("dialog OK", "tap continueButton");
        var canvas = Assert.Single(MiroLia.Mobile.Droid.App.Container.Resolve<OrderService>().GetOrder().Canvases);
        // The kept canvas file is at least 1000 × 1024 = 1,024,000 bytes.
        Assert.True(new FileInfo(canvas.LocalFilePath).Length >= 1000 * 1024);
        Assert.Contains("+ Add More Canvases", review);
        // Decrementing at quantity 1 keeps one canvas in the cart.
        Assert.Contains("\"Canvases  (1)\"", app.Run($"tap {Row} 0 orderitem_decrqty", "tap continueButton"));

        // With the shop's server down, the canvas sizes show an error.
        app.Api.StopAsync().Wait();
        var sizes = app.Run("tap addProductsButton", "item listView 2", "tap btnContinue");
        Assert.Contains("--- dialog: Oops! ---", sizes);
        // Only the titled error dialog may appear, not an untitled one.
        Assert.DoesNotContain("--- dialog ---", sizes);
    }

    [Fact]
    public void BlockOrderWithPromoCodeIsUploadedSubmittedAndChargedAsReviewed()
    {
        using var app = new OnDevice();
        ToBlockSizes(app);
        // Size row 3: an 8" x 10" block.
        AddItem(app, 3);
        // A signed-in customer with a ship-to address: the cart's checkout (its upload sends the first block's photo).
        app.Run("tap continueButton", "tap checkoutButton", "type loginEmailTextInputEditText mary@example.com",
            "type loginPasswordTextInputEditText Secret123", "tap signInButton", "tap save_button");
        // Four backs return to the review, where a second block (size row 0) is added.
        app.Run("back", "back", "back", "back", "tap addMorePhotosButton");
        AddItem(app, 0);
        app.Run("tap continueButton", "item listView 0", "tap promoCodeButton", "type dialog SAVE20");
        // SAVE20 is accepted, and the total shown includes its discount.
        Assert.Contains("totalTextView: \"€44.87\"", app.Run("dialog VALIDATE"));
        Assert.Contains("[PaymentActivity]", app.Run("tap continueButton"));
        app.Run("type cardNumberField 4242424242424242", "type expMonthField 12", "type expYearField 30", "type cvvField 123", "tap payNowButton");

        // The last order is the block order; its total, the server's stored total and the charged
        // intent all equal the €44.87 shown.
        var order = app.State.Orders.Last();
        Assert.Equal(ProductCategory.PhotoBlock, order.ProductCategory);
        // Two photos reached the server, one per block.
        Assert.Equal(2, app.State.Photos.Count);
        Assert.Equal(44.87m, order.Total);
        Assert.Equal(44.87m, app.State.Intents.Single().Amount);
    }
}
