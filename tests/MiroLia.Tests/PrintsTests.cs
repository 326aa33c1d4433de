/*
 * Exercises Home, the gallery-to-cart prints flow and the cart through OnDevice, and resolves the
 * app's services where the screens alone would not show the stored order. Gallery photos are made
 * per test. The helpers find a photo's grid row in the screen text and insert a header block into
 * a gallery file, so crop ratios can be checked against width, height and orientation. Flows end
 * at Check Out, where the server's order costs and an offline error are checked, or in the cart,
 * where one product kind is deleted while the other stays.
 */
using System.Text.RegularExpressions;
using Autofac;
using MiroLia.Mobile.Droid;
using MiroLia.Moblile.Shared.Services;
using Xunit;

namespace MiroLia.Tests;

/// <summary>Home, photo prints and the cart, driven as a person does.</summary>
public class PrintsTests
{
    /// <summary>
    /// Resolves from the running app's Autofac container, so a test can read or change the order
    /// the screens work on.
    /// </summary>
    static T Service<T>() where T : notnull => App.Container.Resolve<T>();

    /// <summary>The grid row that shows gallery image <paramref name="id"/>.</summary>
    static int Row(string screen, int id) =>
        int.Parse(Regex.Matches(screen[..screen.IndexOf($"/media/{id} ")], @"row (\d+):").Last().Groups[1].Value);

    /// <summary>Marks a gallery JPEG as stored turned by 270 degrees (EXIF orientation 8).</summary>
    static void Turned270(OnDevice app, string path)
    {
        // The file Image wrote inside the device's storage folder.
        var file = Path.Combine(app.Device.Settings.StorageFolder, path);
        var jpeg = File.ReadAllBytes(file);
        byte[] exif = [0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0,
            1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 8, 0, 0, 0, 0, 0, 0, 0];
        // Inserts the block right after the file's first two bytes and keeps the remaining bytes
        // as they were.
        File.WriteAllBytes(file, [.. jpeg[..2], .. exif, .. jpeg[2..]]);
    }

    [Fact]
    public void HomeShowsTheCountrysCategoriesAndTheDrawer()
    {
        using var app = new OnDevice("gb");
        var home = app.ToHome();
        // Three category rows without Framed Prints, and no cart badge while the cart is empty.
        Assert.Contains("(3 rows)", home);
        Assert.DoesNotContain("Framed Prints", home);
        Assert.DoesNotContain("badgeTextView", home);
        Assert.Contains("[PricingActivity]", app.Run("menu faqNavigation"));
        var mail = app.Run("back", "menu contactUsNavigation");
        // Contact Us composes a mail whose subject names the device model and app version.
        Assert.Contains("EMAIL=support@photo-shop.example", mail);
        Assert.Contains("SUBJECT=MiroLia Android Pixel 4a v1", mail);
        // Sign-out shows its message even though nobody signed in.
        Assert.Contains("You have successfully sign out.", app.Run("menu signOutNavigation"));
        Assert.Contains("[CartActivity]", app.Run("dialog OK", "menu cartNavigation"));
    }

    [Fact]
    public void PhotoPrintsAreCroppedReviewedAndPutInTheCart()
    {
        // b is portrait, and c is stored landscape but is marked as turned below.
        using var app = new OnDevice().Image("Camera/a.jpg", 1800, 1200).Image("Camera/b.jpg", 1200, 1800).Image("Camera/c.jpg", 1800, 1200);
        Turned270(app, "Camera/c.jpg");
        app.ToHome();
        var grid = app.Run("item listView 0", "item listView 0", "item listView 0");
        // Rows are found by gallery id through Row; a landscape photo gets the 6:4 crop.
        Assert.Contains("crop ratio 6:4", app.Run($"item gridview {Row(grid, 1)}"));
        Assert.Contains("1 Selected", app.Run("tap btn_crop"));
        Assert.Contains("1200x1800] crop ratio 4:6", app.Run($"item gridview {Row(grid, 2)}"));
        // c's pixels are 1800x1200, yet its turn marker makes it crop at 4:6 like the portrait.
        Assert.Contains("1800x1200] crop ratio 4:6", app.Run("tap btn_crop", $"item gridview {Row(grid, 3)}"));
        Assert.Contains("3 Selected", app.Run("tap btn_crop"));
        // Picking an already selected photo deselects it, from 3 back to 2.
        Assert.Contains("2 Selected", app.Run($"item gridview {Row(grid, 3)}"));

        Assert.Contains("(2 rows)", app.Run("tap btn_continue"));
        Assert.Contains("printQuantityTextView: \"2\"", app.Run("tap lst_SelectedPhotos 1 increasePrintQuantityImageButton"));
        // From 2, three decreases give 1, 0 and 0, so the quantity stops at zero.
        var review = app.Run("tap lst_SelectedPhotos 1 decreasePrintQuantityImageButton", "tap lst_SelectedPhotos 1 decreasePrintQuantityImageButton", "tap lst_SelectedPhotos 1 decreasePrintQuantityImageButton");
        Assert.Contains("printQuantityTextView: \"0\"", review);
        // The third size option asks for a square 5:5 crop.
        Assert.Contains("crop ratio 5:5", app.Run("tap lst_SelectedPhotos 1 addMoreSizesButton", "item printSizeSelectionListView 2"));
        Assert.Contains("5\" x 5\"", app.Run("tap btn_crop"));
        // Cancel keeps both rows; OK then removes the first.
        Assert.Contains("(2 rows)", app.Run("tap lst_SelectedPhotos 0 deleteItemButton", "dialog Cancel"));
        Assert.Contains("(1 rows)", app.Run("tap lst_SelectedPhotos 0 deleteItemButton", "dialog OK"));

        var cart = app.Run("tap btn_continue");
        Assert.Contains("[CartActivity]", cart);
        Assert.Contains("descriptionTextView: \"6\" x 4\"    (1)\\n5\" x 5\"    (1)\\n\"", cart);
        var prints = Service<OrderService>().GetOrder().PhotoPrints;
        var six = Assert.Single(prints.Single(p => p.PrintSize == "size6x4").SelectedPhotos);
        // The 6x4 entry keeps quantity 0 and a crop covering the whole 1200x1800 photo.
        Assert.Equal(("2", 0, 1200, 1800), (six.Identifier, six.Quantity, six.CropRectangleWidth, six.CropRectangleHeight));
        var five = Assert.Single(prints.Single(p => p.PrintSize == "size5x5").SelectedPhotos);
        // The square crop takes the short side, 1200x1200, and starts 300 down, since (1800 −
        // 1200) / 2 centres it.
        Assert.Equal(("2", 1, 1200, 1200, 300), (five.Identifier, five.Quantity, five.CropRectangleWidth, five.CropRectangleHeight, five.CropPositionY));

        // The photo left at 0 of 6x4 is uploaded and left out of the order: Check Out shows the 5x5 alone.
        var checkOut = app.Run("tap checkoutButton", "type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText Secret123", "tap signInButton", "tap save_button");
        // Only the 5x5 is charged: €0.50 plus €2.50 shipping is €3.00, matching the server's
        // order.
        Assert.Contains("totalText: \"€3.00\"", checkOut);
        Assert.Equal((0.50m, 2.50m), (app.State.Orders.Single().ProductCosts, app.State.Orders.Single().ShippingCosts));

        // With the shop's server down, removing a promo code cannot fetch the costs again and shows an error.
        app.Run("tap promoCodeButton", "type dialog SAVE20", "dialog VALIDATE");
        // The code was validated while the server ran, so only the removal's cost refresh meets
        // the stopped server.
        app.Api.StopAsync().Wait();
        var offline = app.Run("tap removeDiscountButton");
        Assert.Contains("--- dialog: Oops! ---", offline);
        Assert.DoesNotContain("--- dialog ---", offline);
    }

    [Fact]
    public void CartRowsOpenTheirReviewDeleteOneKindAndCheckOut()
    {
        using var app = new OnDevice().Image("Camera/a.jpg", 1800, 1200);
        app.ToHome();
        app.Run("item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue", "tap btn_continue");
        // A photo block is added through the service onto the same order the print is on.
        Service<PhotoBlockService>().AddPhotoBlockToOrder(Service<OrderService>().GetOrder().Id, "size8x8", 27.95m, "/tmp/block.jpg");
        // Two product kinds make the badge read 2.
        Assert.Contains("badgeTextView: \"2\"", app.Run("tap addProductsButton"));
        var cart = app.Run("tap cartButton");
        Assert.Contains("titleTextView: \"Prints\"", cart);
        Assert.Contains("descriptionTextView: \"Photo Blocks  (1)\"", cart);
        Assert.Contains("[SelectedPrintsReviewActivity]", app.Run("item listView 0"));

        // Checkout asks for sign-in first, then opens the add-address screen.
        Assert.Contains("[LoginActivity]", app.Run("back", "tap checkoutButton"));
        Assert.Contains("[AddAddressActivity]", app.Run("type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText Secret123", "tap signInButton"));

        // The prints are row 0, and deleting asks for confirmation.
        Assert.Contains("Are you sure you want to delete this item?", app.Run("back", "tap listView 0 deleteButton"));
        cart = app.Run("dialog OK");
        Assert.Contains("(1 rows)", cart);
        Assert.Contains("Photo Blocks  (1)", cart);
        // Only the prints go: the order keeps the block at its 27.95 price, and the badge drops to
        // 1.
        Assert.Empty(Service<OrderService>().GetOrder().PhotoPrints);
        Assert.Equal(27.95m, Service<OrderService>().GetOrder().Price);
        Assert.Contains("badgeTextView: \"1\"", app.Run("tap addProductsButton"));
    }
}
