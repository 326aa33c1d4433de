using ApiServer;
using Microsoft.AspNetCore.Builder;
using MiroLia.Moblile.Shared;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using Xunit;
using AppException = MiroLia.Moblile.Shared.Services.ApplicationException;

namespace MiroLia.Tests;

/// <summary>The API stand-in on a free loopback port, shared by the tests of one class.</summary>
public sealed class ApiServerFixture : IDisposable
{
    /// <summary>
    /// Port 0 lets the server take a free port, which is then read back from Urls.
    /// </summary>
    public readonly WebApplication App = ShopApi.Start("http://127.0.0.1:0");
    public readonly ShopState State = ShopApi.State;
    /// <summary>
    /// The trailing slash lets relative request paths resolve under the base address.
    /// </summary>
    public string Endpoint => App.Urls.First() + "/";
    /// <summary>
    /// Stops the server before disposing it.
    /// </summary>
    public void Dispose() { App.StopAsync().Wait(); App.DisposeAsync().AsTask().Wait(); }
}

/// <summary>The shared services as the app builds them, on a fresh LiteDB file (Connection=shared).</summary>
sealed class Shop : ISettings, ILogger, IDisposable
{
    /// <summary>
    /// A new file per Shop, so two Shops in one test keep separate local orders.
    /// </summary>
    readonly string file = Path.Combine(Path.GetTempPath(), $"mirolia-{Guid.NewGuid():N}.db");
    public readonly ReferenceDataService Reference;
    public readonly CustomerService Customers;
    public readonly OrderService Orders;
    public readonly PhotoBlockService Blocks;
    public readonly CanvasService Canvases;

    public Shop(string endpoint)
    {
        // Shared connection mode lets LiteDB open and close the file per operation, so several
        // services can use it.
        LocalDatabasePath = $"Filename={file};Connection=shared";
        // All services share this client and its base address.
        var api = new ApiClientBase(new HttpClient { BaseAddress = new Uri(endpoint) });
        Reference = new ReferenceDataService(api, this);
        Customers = new CustomerService(api, this);
        // Orders, blocks and canvases read prices and settings through the same
        // ReferenceDataService.
        Orders = new OrderService(api, this, Reference);
        Blocks = new PhotoBlockService(api, this, Reference);
        Canvases = new CanvasService(api, this, Reference);
    }

    public string LocalDatabasePath { get; set; }
    public bool ReleaseMode => false;
    public ILogger Logger => this;
    public void Error(string message, Exception ex, Dictionary<string, string> additionalProps = null) { }
    /// <summary>
    /// Removes the database and the -log.db file beside it.
    /// </summary>
    public void Dispose() { File.Delete(file); File.Delete(file.Replace(".db", "-log.db")); }

    /// <summary>Mary (IE) signed in, with an address and IE app settings, and a new order.</summary>
    public async Task<(Customer, Order)> StartOrder()
    {
        // Sign-in, country, app settings, address, then the order, in this order.
        var customer = await Customers.Login("mary@example.com", "Secret123");
        Reference.SetCountryCode("IE");
        await Reference.GetAppSettings("IE");
        Customers.AddAddress(new Address { Name = "Mary", AddressLine1 = "1 Main St", CityTown = "Dublin", County = "Dublin", Postcode = "D01", Country = "Ireland" });
        return (customer, Orders.SaveInitialOrder("test", "IE"));
    }
}

public class SharedServicesTests : IClassFixture<ApiServerFixture>
{
    static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xD9 };
    readonly ApiServerFixture api;
    public SharedServicesTests(ApiServerFixture api) => this.api = api;

    [Fact]
    public async Task SignInAndRegistrationRefusalsCarryTheReason()
    {
        using var shop = new Shop(api.Endpoint);
        // A wrong password throws with the server's reason and leaves nobody signed in.
        var refused = await Assert.ThrowsAsync<AppException>(() => shop.Customers.Login("mary@example.com", "wrong"));
        Assert.Equal("The e-mail address or password is not correct.", refused.Message);
        Assert.False(shop.Customers.SignedIn());

        var format = await Assert.ThrowsAsync<AppException>(() => shop.Customers.Register(new Customer { EmailAdddress = "mary@", Password = "x" }));
        Assert.Equal("Email address format is not valid.", format.Message);
        var taken = await Assert.ThrowsAsync<AppException>(() => shop.Customers.Register(new Customer { EmailAdddress = "MARY@example.com", Password = "x" }));
        Assert.Equal("An account with this e-mail address already exists.", taken.Message);
        Assert.False(shop.Customers.SignedIn());

        // A fresh address each run, since the shared server keeps registered customers;
        // registering also signs the new customer in.
        var created = await shop.Customers.Register(new Customer { Name = "Ann Lee", EmailAdddress = $"ann{Guid.NewGuid():N}@example.ie", Password = "pw", CountryCode = "IE" });
        Assert.Equal(created.CustomerId, shop.Customers.GetCustomer().CustomerId);
        Assert.True(created.CustomerId > 2);

        // An unknown address throws, while a known one returns a result.
        await Assert.ThrowsAsync<AppException>(() => shop.Customers.ForgotPassword("nobody@example.com"));
        Assert.NotNull(await shop.Customers.ForgotPassword("mary@example.com"));

        // Logging in replaces the registered customer with Mary, id 1.
        var mary = await shop.Customers.Login("mary@example.com", "Secret123");
        Assert.Equal(1, mary.CustomerId);
        Assert.Equal("Mary Murphy", shop.Customers.GetCustomer().Name);
        shop.Customers.SignOut();
        Assert.False(shop.Customers.SignedIn());
    }

    [Fact]
    public void AddressValidationListsEveryMissingField()
    {
        using var shop = new Shop(api.Endpoint);
        // Each missing field is named in a fixed order, each followed by a newline; Name is not
        // checked, as the second case shows.
        var e = Assert.Throws<AppException>(() => shop.Customers.AddAddress(new Address { Name = "Mary" }));
        Assert.Equal("Address Line 1 required\nCity/Town required\nCounty required\nPostcode required\n", e.Message);
        e = Assert.Throws<AppException>(() => shop.Customers.AddAddress(new Address { AddressLine1 = "1 Main St", CityTown = "Dublin" }));
        Assert.Equal("County required\nPostcode required\n", e.Message);
        // Refused addresses are not stored.
        Assert.False(shop.Customers.HasAddresses());

        shop.Customers.AddAddress(new Address { AddressLine1 = "1 Main St", CityTown = "Dublin", County = "Dublin", Postcode = "D01" });
        shop.Customers.AddAddress(new Address { AddressLine1 = "2 High St", CityTown = "Cork", County = "Cork", Postcode = "T12" });
        // With two addresses, GetAddress gives the later one.
        Assert.Equal("T12", shop.Customers.GetAddress().Postcode);
    }

    [Fact]
    public async Task ReferenceDataGivesSettingsPricesAndCategoriesPerCountry()
    {
        using var shop = new Shop(api.Endpoint);
        // A fresh database has no local settings until a country is set.
        Assert.Null(shop.Reference.GetLocalSettings());
        shop.Reference.SetCountryCode("GB");
        // The second call replaces the country rather than adding one.
        shop.Reference.SetCountryCode("IE");
        Assert.Equal("IE", shop.Reference.GetLocalSettings().CountryCode);

        var ie = await shop.Reference.GetAppSettings("IE");
        // IE enables four categories, and GB the same ones without Framed Prints.
        Assert.Equal(new[] { ProductCategory.PhotoPrint, ProductCategory.PhotoBlock, ProductCategory.Canvas, ProductCategory.FramedPrint }, ie.GetEnabledProductCategories("IE"));
        var gb = await shop.Reference.GetAppSettings("GB");
        Assert.Equal(new[] { ProductCategory.PhotoPrint, ProductCategory.PhotoBlock, ProductCategory.Canvas }, gb.GetEnabledProductCategories("GB"));

        // unit price of the band the quantity falls in, times the quantity
        Assert.Equal(0.35m, ie.GetPrintCost("size6x4", 1));
        // 49 × 0.35 = 17.15 in the first band; 50 × 0.30 = 15.00 and 100 × 0.25 = 25.00 in higher
        // bands; 10 × 2.50 = 25.00 for 10x8.
        Assert.Equal(17.15m, ie.GetPrintCost("size6x4", 49));
        Assert.Equal(15.00m, ie.GetPrintCost("size6x4", 50));
        Assert.Equal(25.00m, ie.GetPrintCost("size6x4", 100));
        Assert.Equal(25.00m, ie.GetPrintCost("size10x8", 10));
        // The same size has a different product id in each country.
        Assert.Equal(1, ie.GetProductId("size6x4"));
        Assert.Equal(101, gb.GetProductId("size6x4"));

        var blocks = await shop.Reference.GetProductPrices(ProductCategory.PhotoBlock, "GB");
        Assert.Contains(blocks, p => p.Size == "size5x7" && p.Price == 17.95m && p.ShippingPrice == 3.95m);
        var templates = await shop.Reference.GetGreetingCardTemplates(1);
        // Category 1 holds templates 1 and 2, and its card prices come in quantities of 10, 20 and
        // 50.
        Assert.Equal(new[] { 1, 2 }, templates.TemplateListItemViewModels.Select(t => t.TemplateId));
        Assert.Equal(new[] { 10, 20, 50 }, (await shop.Reference.GetGreetingCardPrices(1)).Select(p => p.Quantity));
    }

    [Fact]
    public async Task MultiProductOrderUploadsSubmitsAndCosts()
    {
        using var shop = new Shop(api.Endpoint);
        var (customer, order) = await shop.StartOrder();
        // Two photos with 2 and 3 copies make 5 prints of one size.
        order.SaveSelectedPhoto("size6x4", new SelectedPhoto { Identifier = "11", Quantity = 2 });
        order.SaveSelectedPhoto("size6x4", new SelectedPhoto { Identifier = "12", Quantity = 3 });
        await shop.Orders.SaveOrder(order);
        shop.Blocks.AddPhotoBlockToOrder(order.Id, "size5x7", 19.95m, "block.jpg");
        await shop.Canvases.AddCanvasToOrder(order.Id, "size12x12", 39.95m, "canvas.jpg");

        // Cart items come one per category, prints first, so the count is 3.
        Assert.Equal(new[] { ProductCategory.PhotoPrint, ProductCategory.PhotoBlock, ProductCategory.Canvas }, shop.Orders.GetCartItems().Select(i => i.ProductCategory));
        // The description counts photos, 2, not the 5 prints.
        Assert.Equal("6\" x 4\"    (2)\n", shop.Orders.GetCartItems()[0].Description);
        Assert.Equal(3, shop.Orders.GetCartCount());

        // upload as the upload screen does: prints through OrderService, the rest through PhotoBlockService
        foreach (var id in new[] { "11", "12" })
            Assert.True(await shop.Orders.UploadPhoto(Jpeg, order.Id, "size6x4", id, customer));
        // Block and canvas uploads return the new photo id, which the test puts on the order and
        // saves through PhotoBlockService.
        order = shop.Blocks.GetOrder();
        order.PhotoBlocks[0].FsPhotoId = await shop.Blocks.UploadPhoto(Jpeg, customer);
        order.Canvases[0].FsPhotoId = await shop.Blocks.UploadPhoto(Jpeg, customer);
        shop.Blocks.SaveOrder(order);
        // OrderService reads the same file, so all 4 uploads show and nothing is left to upload.
        order = shop.Orders.GetOrder();
        Assert.Null(order.GetNextPhotoToUpload());
        Assert.Equal(4, order.GetPhotosAlreadyUploadedCount());
        var photoIds = order.PhotoPrints[0].SelectedPhotos.Select(p => p.FsPhotoId.Value).Append(order.PhotoBlocks[0].FsPhotoId.Value).Append(order.Canvases[0].FsPhotoId.Value);
        Assert.All(photoIds, id => Assert.Contains(api.State.Photos, p => p.Id == id && p.CustomerId == 1));
        // Four identical uploads still get four distinct ids, all owned by customer 1.
        Assert.Equal(4, photoIds.Distinct().Count());

        // Submission marks the local order uploaded and creates a Pending order on the server.
        await shop.Orders.SubmitOrderToServer(order.Id, customer, shop.Customers.GetAddress(), "IE");
        order = shop.Orders.GetOrder();
        Assert.True(order.IsOrderAlreadyUploaded());
        var placed = api.State.Orders.Single(o => o.Id == order.FsOrderId);
        Assert.Equal(OrderStatus.Pending, placed.OrderStatus);

        // prints 5 x 0.35 + block 19.95 + canvas 39.95; shipping 2.50 + 4.95 + 6.95
        var costs = await shop.Orders.GetCartCheckoutViewModel();
        // The discount is null, not 0, while no coupon is applied.
        Assert.Equal((61.65m, 14.40m, 76.05m, (decimal?)null), (costs.ProductCosts, costs.DeliveryCosts, costs.TotalCosts, costs.DiscountCosts));

        await shop.Orders.ValidateCoupon(order.Id, "TENOFF", customer);
        costs = await shop.Orders.GetCartCheckoutViewModel();
        // TENOFF: 76.05 − 10 = 66.05.
        Assert.Equal((10m, 66.05m), (costs.DiscountCosts, costs.TotalCosts));

        // FREESHIP replaces TENOFF rather than adding to it: delivery becomes 0 and the total is
        // the 61.65 product cost, without the 10 off.
        await shop.Orders.ValidateCoupon(order.Id, "FREESHIP", customer);
        costs = await shop.Orders.GetCartCheckoutViewModel();
        Assert.Equal((0m, 61.65m), (costs.DeliveryCosts, costs.TotalCosts));
        Assert.Equal(61.65m, shop.Orders.GetOrder().GetTotal());

        var bad = await Assert.ThrowsAsync<AppException>(() => shop.Orders.ValidateCoupon(order.Id, "XMAS2020", customer));
        Assert.Equal("This promo code has expired.", bad.Message);

        // Removing the coupon brings back the 14.40 shipping and the null discount.
        await shop.Orders.RemoveDiscount();
        costs = await shop.Orders.GetCartCheckoutViewModel();
        Assert.Equal((14.40m, 76.05m, (decimal?)null), (costs.DeliveryCosts, costs.TotalCosts, costs.DiscountCosts));
        // Writes the current costs onto the server's order.
        await shop.Orders.UpdateOrderCosts(customer);
        Assert.Equal((61.65m, 14.40m), (placed.ProductCosts, placed.ShippingCosts));

        // Deleting the local order empties the cart.
        shop.Orders.DeletOrder(order.Id);
        Assert.Empty(shop.Orders.GetCartItems());
        Assert.Equal(0, shop.Orders.GetCartCount());
    }

    [Fact]
    public async Task DiscountIsCappedAtThePriceAndAnUnpaidIntentIsReported()
    {
        using var shop = new Shop(api.Endpoint);
        var (customer, order) = await shop.StartOrder();
        // 4 × 0.35 = 1.40 in products.
        order.SaveSelectedPhoto("size6x4", new SelectedPhoto { Identifier = "21", Quantity = 4 });
        await shop.Orders.SaveOrder(order);
        Assert.True(await shop.Orders.UploadPhoto(Jpeg, order.Id, "size6x4", "21", customer));
        await shop.Orders.SubmitOrderToServer(order.Id, customer, shop.Customers.GetAddress(), "IE");

        await shop.Orders.ValidateCoupon(order.Id, "TENOFF", customer);
        Assert.Equal(2.50m, (await shop.Orders.GetPrintsOrderReview(order.Id)).ShippingCost);
        var costs = await shop.Orders.GetCartCheckoutViewModel();
        // TENOFF's 10 is capped at the 1.40 product cost, leaving the 2.50 shipping as the total.
        Assert.Equal((1.40m, 1.40m, 2.50m), (costs.ProductCosts, costs.DiscountCosts.Value, costs.TotalCosts));
        order = shop.Orders.GetOrder();
        Assert.Equal(2.50m, order.GetTotal());

        var intent = await shop.Orders.SubmitPaymentIntent(new ChargeRequest { Amount = order.GetTotal(), CurrencyCode = order.GetCurrencyCode(), EmailAddress = customer.EmailAdddress }, customer);
        // A new intent is unpaid, a canceled one is still unpaid, and only after the status
        // becomes succeeded does IsIntentPaid return true.
        Assert.False(await shop.Orders.IsIntentPaid(intent.IntentId, customer));
        api.State.Intents.Single(i => i.Id == intent.IntentId).Status = "canceled";
        Assert.False(await shop.Orders.IsIntentPaid(intent.IntentId, customer));
        api.State.Intents.Single(i => i.Id == intent.IntentId).Status = "succeeded";
        Assert.True(await shop.Orders.IsIntentPaid(intent.IntentId, customer));

        // Completing marks the server order Complete and clears the local order.
        await shop.Orders.SetOrderAsComplete(customer, order.FsOrderId.Value, order.Id);
        Assert.Equal(OrderStatus.Complete, api.State.Orders.Single(o => o.Id == order.FsOrderId).OrderStatus);
        Assert.Null(shop.Orders.GetOrder());
    }

    [Fact]
    public async Task ACouponBeforeTheFirstReviewLeavesTheListShipping()
    {
        using var shop = new Shop(api.Endpoint);
        var (customer, order) = await shop.StartOrder();
        shop.Blocks.AddPhotoBlockToOrder(order.Id, "size5x7", 19.95m, "block.jpg");
        var blockPrices = await shop.Reference.GetProductPrices(ProductCategory.PhotoBlock, "IE");
        // The coupon is applied before any review of the block has run.
        await shop.Blocks.ValidateCoupon(order.Id, "TENOFF", customer, blockPrices);
        var blocks = await shop.Blocks.GetPhotoBlockOrderReview(order.Id, blockPrices);
        // 19.95 − 10 + 4.95 list shipping = 14.90.
        Assert.Equal((4.95m, 14.90m), (blocks.ShippingCost, blocks.Totalcost));

        // A second Shop with its own file starts a separate order for the canvas case.
        using var other = new Shop(api.Endpoint);
        (customer, order) = await other.StartOrder();
        await other.Canvases.AddCanvasToOrder(order.Id, "size12x12", 39.95m, "canvas.jpg");
        var canvasPrices = await other.Reference.GetProductPrices(ProductCategory.Canvas, "IE");
        await other.Canvases.ValidateCoupon(order.Id, "TENOFF", customer, canvasPrices);
        var review = other.Canvases.GetCanvasOrderReview(order.Id, canvasPrices);
        // 39.95 − 10 + 6.95 = 36.90.
        Assert.Equal((6.95m, 36.90m), (review.ShippingCost, review.Totalcost));
    }

    [Fact]
    public void GetTotalTakesTheDiscountOffBeforePostageAndRefusesAFreeOrderWithoutCoupon()
    {
        // The discount stops at the price: 10 − min(15, 10) + 4 = 4.
        Assert.Equal(4m, new Order { Price = 10, Discount = 15, Postage = 4 }.GetTotal());
        // 10 − 2 + 3 = 11.
        Assert.Equal(11m, new Order { Price = 10, Discount = 2, Postage = 3 }.GetTotal());
        Assert.Equal(10m, new Order { Price = 10 }.GetTotal());
        // A zero total is refused unless a coupon id is set.
        var e = Assert.Throws<AppException>(() => new Order { Price = 5, Discount = 5 }.GetTotal());
        Assert.Equal("Price can not be 0 when no promo code has been applied", e.Message);
        Assert.Equal(0m, new Order { Price = 5, Discount = 5, MiroLiaCouponId = 2 }.GetTotal());
    }
}
