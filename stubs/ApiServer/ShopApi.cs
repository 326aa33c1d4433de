// Stand-in for the shop's REST API that the app's ApiClientBase calls (minimal API; data from seed.json, state in memory).
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.ViewModels;

namespace ApiServer;

public class Seed
{
    public List<Customer> Customers;
    public Dictionary<string, SeedCountry> Countries;
    public List<SeedCoupon> Coupons;
    public List<Template> Templates;
    public Dictionary<int, List<GreetingCardPrice>> GreetingCardPrices;
}
public class SeedCountry { public string CurrencyCode; public List<ProductCategory> Enabled; public List<ShippingBand> PrintShipping; public List<PhotoPrintPrice> PrintPrices; public List<SeedProduct> Products; }
public class ShippingBand { public int MaxQuantity; public decimal Price; }
public class SeedProduct { public ProductCategory ProductCategory; public string Size, Name; public decimal Price, Shipping; }
public class SeedCoupon : Coupon { public bool Percent { get; set; } }

public class ShopPhoto { public int Id, CustomerId; public string FilePath; }
public class ShopGreetingCard { public int Id, CustomerId, TemplateId; public GreetingCardPageViewModel Page; }
public class ShopIntent { public string Id, ClientSecret, Status, CurrencyCode, Description, EmailAddress; public decimal Amount; public int CustomerId; }
public class ShopOrder
{
    public int Id, CustomerId;
    public string CountryCode;
    public ProductCategory ProductCategory;
    public OrderStatus OrderStatus;
    public OrderDto Request;
    public decimal ProductCosts, ShippingCosts, Discount;
    public int? CouponId;
    public decimal Total => Math.Max(0, ProductCosts - Discount) + ShippingCosts;
}
public class ShopState
{
    public Seed Seed;
    public List<Customer> Customers;
    public List<ShopPhoto> Photos = new();
    public List<ShopGreetingCard> GreetingCards = new();
    public List<ShopOrder> Orders = new();
    public List<ShopIntent> Intents = new();
    public List<string> PasswordResets = new();
    public string PhotoFolder;
}

record struct Line(ProductCategory Cat, string Size, int Qty, int PhotoId);
class ApiError(HttpStatusCode status, string message) : Exception(message) { public int Status = (int)status; }

public static class ShopApi
{
    /// <summary>State of the server last started (tests read it for assertions).</summary>
    public static ShopState State { get; private set; }

    /// <summary>Test-only: the payment intent counts as paid from now on.</summary>
    public static void SetIntentPaid(string intentId) => State.Intents.Single(i => i.Id == intentId).Status = "succeeded";

    static readonly JsonSerializerOptions SeedJson = new(JsonSerializerDefaults.Web) { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

    /// <summary>Starts the API on url (or --urls in args) and returns the running app; use app.Urls for the bound address.</summary>
    public static WebApplication Start(string url = "http://127.0.0.1:5080", string[] args = null)
    {
        var builder = WebApplication.CreateBuilder(args ?? []);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => { o.SerializerOptions.PropertyNamingPolicy = null; o.SerializerOptions.IncludeFields = true; });
        var app = builder.Build();
        app.Urls.Add(builder.Configuration["urls"] ?? url);
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ShopApi).Assembly.Location), "seed.json")), SeedJson);
        var s = State = new ShopState { Seed = seed, Customers = seed.Customers, PhotoFolder = Directory.CreateTempSubdirectory("mirolia-api-").FullName };
        app.Lifetime.ApplicationStopped.Register(() => Directory.Delete(s.PhotoFolder, true));
        var gate = new SemaphoreSlim(1);
        app.Use(async (ctx, next) =>
        {
            // the app's return URL is "{endpoint}/result-payment", so the path may start with "//"
            ctx.Request.Path = new PathString("/" + ctx.Request.Path.Value.TrimStart('/'));
            await gate.WaitAsync();
            try { await next(ctx); }
            catch (ApiError e)
            {
                ctx.Response.StatusCode = e.Status;
                if (e.Status == 400) await ctx.Response.WriteAsync(e.Message);
                else await ctx.Response.WriteAsJsonAsync(new RestError { Message = e.Message });
            }
            finally { gate.Release(); }
        });
        app.UseRouting();

        Exception Bad(string message) => new ApiError(HttpStatusCode.BadRequest, message);
        SeedCountry Country(string cc) => cc != null && seed.Countries.TryGetValue(cc.ToUpperInvariant(), out var c) ? c : throw new ApiError(HttpStatusCode.NotFound, $"Country {cc} is not served");
        Customer User(HttpContext ctx)
        {
            var header = ctx.Request.Headers["UserContext"].ToString();
            var u = header == "" ? null : JsonSerializer.Deserialize<UserContext>(header);
            return s.Customers.FirstOrDefault(c => u != null && string.Equals(c.EmailAdddress, u.EmailAddress, StringComparison.OrdinalIgnoreCase) && c.Password == u.Password)
                ?? throw new ApiError(HttpStatusCode.Unauthorized, "Please sign in again.");
        }
        SeedCoupon CouponOf(Func<SeedCoupon, bool> match)
        {
            var c = seed.Coupons.FirstOrDefault(match) ?? throw Bad("This promo code is not valid.");
            return DateTime.Now >= c.EffectiveDate && DateTime.Now <= c.EndDate ? c : throw Bad("This promo code has expired.");
        }
        SeedCoupon CouponByCode(string code) => CouponOf(c => string.Equals(c.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase));
        decimal DiscountOn(SeedCoupon c, decimal price) => Math.Min(price, c.Percent ? Math.Round(price * c.Value / 100m, 2) : c.Value);
        PhotoPrintPrice Band(SeedCountry c, string size, int qty) => c.PrintPrices.FirstOrDefault(b => b.PrintSizeCode == size && qty >= b.MinQuantityThreshold && qty <= b.MaxQuantityThreshold) ?? throw Bad($"No price for {qty} prints of {size}");
        SeedProduct Product(SeedCountry c, ProductCategory cat, string size) => c.Products.FirstOrDefault(p => p.ProductCategory == cat && p.Size == size) ?? throw Bad($"No price for {cat} {size}");
        decimal PrintShipping(SeedCountry c, int qty) => qty == 0 ? 0 : c.PrintShipping.First(b => qty <= b.MaxQuantity).Price;

        // what an order holds (a line of quantity 0 left out), each photo checked to be an upload of the ordering customer
        List<Line> Lines(OrderDto d)
        {
            var m = d as OrderMultiProductDto;
            var lines = (m?.OrderPhotoPrintItems ?? []).Select(i => new Line(ProductCategory.PhotoPrint, i.PrintSizeCode, i.Quantity, i.ImageId))
                .Concat(((d as OrderPhotoBlockDto)?.PhotoBlockDtos ?? m?.PhotoBlockDtos ?? []).Select(i => new Line(ProductCategory.PhotoBlock, i.Size, i.Quantity, i.PhotoId)))
                .Concat(((d as OrderCanvasDto)?.CanvasDtos ?? m?.CanvasDtos ?? []).Select(i => new Line(ProductCategory.Canvas, i.Size, i.Quantity, i.PhotoId)))
                .Concat(((d as OrderFramedPrintDto)?.FramedPrintDtos ?? m?.FramedPrintDtos ?? []).Select(i => new Line(ProductCategory.FramedPrint, i.Size, i.Quantity, i.PhotoId))).Where(l => l.Qty != 0).ToList();
            foreach (var l in lines)
                if (l.Qty < 0) throw Bad($"Photo {l.PhotoId} ({l.Size}): the quantity {l.Qty} is not valid.");
                else if (!s.Photos.Any(p => p.Id == l.PhotoId && p.CustomerId == d.CustomerId)) throw Bad($"Photo {l.PhotoId} ({l.Size} x {l.Qty}) is not an upload of this customer.");
            return lines;
        }
        decimal Cost(SeedCountry c, IEnumerable<Line> lines) => lines.GroupBy(l => (l.Cat, l.Size))
            .Sum(g => (g.Key.Cat == ProductCategory.PhotoPrint ? Band(c, g.Key.Size, g.Sum(l => l.Qty)).Price : Product(c, g.Key.Cat, g.Key.Size).Price) * g.Sum(l => l.Qty));
        decimal Shipping(SeedCountry c, List<Line> lines) => lines.GroupBy(l => l.Cat)
            .Sum(g => g.Key == ProductCategory.PhotoPrint ? PrintShipping(c, g.Sum(l => l.Qty)) : g.Max(l => Product(c, g.Key, l.Size).Shipping));
        ShopOrder Find(int id, Customer user)
        {
            var o = s.Orders.FirstOrDefault(x => x.Id == id) ?? throw new ApiError(HttpStatusCode.NotFound, $"Order {id} not found");
            return user == null || o.CustomerId == user.CustomerId ? o : throw new ApiError(HttpStatusCode.Forbidden, "This order belongs to another customer.");
        }
        // stores an order with the costs the server computes from what it holds; a coupon id is checked again
        int Place(HttpContext ctx, OrderDto d, ProductCategory cat, decimal productCosts, decimal shipping)
        {
            var coupon = d.CouponId.HasValue ? CouponOf(c => c.CouponId == d.CouponId) : null;
            var o = d.FsOrderId.HasValue ? Find(d.FsOrderId.Value, User(ctx)) : new ShopOrder { Id = 1001 + s.Orders.Count, CustomerId = d.CustomerId };
            (o.CountryCode, o.ProductCategory, o.OrderStatus, o.Request, o.ProductCosts, o.CouponId) = (d.CountryCode, cat, d.OrderStatus, d, productCosts, d.CouponId);
            o.Discount = coupon == null ? 0 : DiscountOn(coupon, productCosts);
            o.ShippingCosts = coupon?.FreeShipping == true ? 0 : shipping;
            if (!s.Orders.Contains(o)) s.Orders.Add(o);
            return o.Id;
        }
        (SeedCountry, List<Line>) Check(HttpContext ctx, OrderDto d)
        {
            var user = User(ctx);
            if (d.CustomerId != user.CustomerId) throw new ApiError(HttpStatusCode.Forbidden, "The order names another customer.");
            d.CountryCode ??= user.CountryCode;
            return (Country(d.CountryCode), Lines(d));
        }
        int PlaceLines(HttpContext ctx, OrderDto d, ProductCategory cat)
        {
            var (c, lines) = Check(ctx, d);
            if (lines.Count == 0) throw Bad("The order holds nothing.");
            return Place(ctx, d, cat, Cost(c, lines), Shipping(c, lines));
        }

        app.MapPost("login", (Customer body) =>
            s.Customers.FirstOrDefault(c => string.Equals(c.EmailAdddress, body.EmailAdddress?.Trim(), StringComparison.OrdinalIgnoreCase) && c.Password == body.Password)
            ?? throw new ApiError(HttpStatusCode.Unauthorized, "The e-mail address or password is not correct."));
        app.MapPost("customer", (Customer body) =>
        {
            body.EmailAdddress = body.EmailAdddress?.Trim();
            if (string.IsNullOrEmpty(body.EmailAdddress) || string.IsNullOrEmpty(body.Password)) throw Bad("E-mail address and password are required.");
            if (s.Customers.Any(c => string.Equals(c.EmailAdddress, body.EmailAdddress, StringComparison.OrdinalIgnoreCase))) throw Bad("An account with this e-mail address already exists.");
            body.CustomerId = s.Customers.Max(c => c.CustomerId) + 1;
            s.Customers.Add(body);
            return body;
        });
        app.MapPost("forgotpassword", (string emailAddress) =>
        {
            var c = s.Customers.FirstOrDefault(c => string.Equals(c.EmailAdddress, emailAddress?.Trim(), StringComparison.OrdinalIgnoreCase)) ?? throw Bad("No account uses this e-mail address.");
            s.PasswordResets.Add(c.EmailAdddress);
            return Results.Json("Please check your inbox for instructions.");
        });

        app.MapGet("appsettings", (string countryCode) =>
        {
            var c = Country(countryCode);
            var id = 0;
            return new AppSettings
            {
                PhotoPrintPrices = c.PrintPrices,
                Pricings = c.Products.Select(p => (p.ProductCategory, p.Size, p.Name, (decimal?)p.Price))
                    .Concat(c.Enabled.Where(e => !c.Products.Any(p => p.ProductCategory == e)).Select(e => (e, (string)null, e.ToString(), (decimal?)null)))
                    .Select(p => new Pricing { PricingId = ++id, ProductCategory = p.Item1, Size = p.Item2, Name = p.Item3, Price = p.Item4, Enabled = c.Enabled.Contains(p.Item1), CountryCode = countryCode.ToUpperInvariant(), CurrencyCode = c.CurrencyCode })
                    .OrderBy(p => c.Enabled.Contains(p.ProductCategory) ? c.Enabled.IndexOf(p.ProductCategory) : int.MaxValue).ToList()
            };
        });
        app.MapGet("productprices", (string productCategory, string countryCode) =>
        {
            var c = Country(countryCode);
            var cat = Enum.TryParse<ProductCategory>(productCategory, true, out var v) ? v : throw Bad($"Unknown product category {productCategory}");
            return cat == ProductCategory.PhotoPrint
                ? c.PrintPrices.Where(b => b.MinQuantityThreshold == 1).Select(b => new ProductPriceViewModel { Name = b.Name, Size = b.PrintSizeCode, Price = b.Price, ShippingPrice = c.PrintShipping[0].Price }).ToList()
                : c.Products.Where(p => p.ProductCategory == cat).Select(p => new ProductPriceViewModel { Name = p.Name, Size = p.Size, Price = p.Price, ShippingPrice = p.Shipping }).ToList();
        });
        app.MapGet("templatelist/{templateCategoryId:int}", (int templateCategoryId) => new TemplateListViewModel
        {
            TemplateListItemViewModels = seed.Templates.Where(t => t.IsActive && t.TemplateCategory.TemplateCategoryId == templateCategoryId)
                .Select(t => new TemplateListItemViewModel { TemplateId = t.TemplateId, Name = t.Name, Description = t.Description }).ToList()
        });
        app.MapGet("greetingcardprices/{templateId:int}", (int templateId) => seed.GreetingCardPrices.GetValueOrDefault(templateId) ?? []);
        app.MapGet("template/{id:int}", (int id) => seed.Templates.FirstOrDefault(t => t.TemplateId == id) ?? throw new ApiError(HttpStatusCode.NotFound, "Template not found"));
        app.MapGet("templatepage/{id:int}", (int id) => seed.Templates.SelectMany(t => t.TemplatePages).FirstOrDefault(p => p.TemplatePageId == id) ?? throw new ApiError(HttpStatusCode.NotFound, "Template page not found"));

        app.MapPost("picture/{customerId:int}", async (HttpContext ctx, int customerId) =>
        {
            if (User(ctx).CustomerId != customerId) throw new ApiError(HttpStatusCode.Forbidden, "Photos can only be uploaded for the signed-in customer.");
            var file = ctx.Request.HasFormContentType ? (await ctx.Request.ReadFormAsync()).Files["bilddatei"] : null;
            if (file == null || file.Length == 0) throw Bad("No photo (form field bilddatei) was sent.");
            var photo = new ShopPhoto { Id = s.Photos.Count + 1, CustomerId = customerId };
            photo.FilePath = Path.Combine(s.PhotoFolder, $"{photo.Id}.jpg");
            await using (var f = File.Create(photo.FilePath)) await file.CopyToAsync(f);
            s.Photos.Add(photo);
            return Results.Text(photo.Id.ToString());
        });

        app.MapPost("OrderShippingCost", (List<OrderItemDetail> items) =>
        {
            if (items.Count == 0) return 0m;
            var c = seed.Countries.Values.FirstOrDefault(c => c.PrintPrices.Any(b => b.Id == items[0].ProductId)) ?? throw Bad($"Unknown product {items[0].ProductId}");
            return PrintShipping(c, items.Sum(i => i.Quantity));
        });
        app.MapPost("OrderMultiProduct", (HttpContext ctx, OrderMultiProductDto d) => PlaceLines(ctx, d, ProductCategory.Unknown));
        app.MapPost("OrderPhotoBlock", (HttpContext ctx, OrderPhotoBlockDto d) => PlaceLines(ctx, d, ProductCategory.PhotoBlock));
        app.MapPost("OrderCanvas", (HttpContext ctx, OrderCanvasDto d) => PlaceLines(ctx, d, ProductCategory.Canvas));
        app.MapPost("OrderFramedPrint", (HttpContext ctx, OrderFramedPrintDto d) => PlaceLines(ctx, d, ProductCategory.FramedPrint));
        app.MapGet("OrderMultiProduct/{id:int}/shipping-costs", (int id) =>
        {
            var o = Find(id, null);
            return Shipping(Country(o.CountryCode), Lines(o.Request));
        });
        app.MapPost("OrderMultiProduct/{id:int}/validate-coupon", (int id, MultiProductCouponRequestDto body) =>
        {
            var o = Find(id, null);
            var (coupon, c, lines) = (CouponByCode(body.Code), Country(o.CountryCode), Lines(o.Request));
            var left = coupon.Percent ? decimal.MaxValue : coupon.Value;
            decimal Off(ProductCategory cat) { var d = Math.Min(left, DiscountOn(coupon, Cost(c, lines.Where(l => l.Cat == cat)))); left -= d; return d; }
            var r = new MultiProductCouponResponeDto { PrintsDiscount = Off(ProductCategory.PhotoPrint), PhotoBlocksDiscount = Off(ProductCategory.PhotoBlock), CanvasesDiscount = Off(ProductCategory.Canvas), FramedPrintsDiscount = Off(ProductCategory.FramedPrint), FreeShipping = coupon.FreeShipping == true, CouponId = coupon.CouponId };
            r.TotalDiscount = r.PrintsDiscount + r.PhotoBlocksDiscount + r.CanvasesDiscount + r.FramedPrintsDiscount;
            return r;
        });
        app.MapPost("OrderMultiProduct/{id:int}/order-costs", (HttpContext ctx, int id, UpdateOrderCostsDto body) =>
        {
            var o = Find(id, User(ctx));
            var coupon = body.CouponId.HasValue ? CouponOf(c => c.CouponId == body.CouponId) : null;
            (o.ProductCosts, o.ShippingCosts, o.Discount, o.CouponId) = (body.ProductCosts, body.ShippingCosts, body.Discount, coupon?.CouponId);
            return Results.Json<string>(null);
        });
        app.MapPost("couponvalidator2", (CouponRequestDto2 body) =>
        {
            var coupon = CouponByCode(body.couponRequestDto?.Code);
            return new CouponResponseDto { Coupon = coupon, Discount = DiscountOn(coupon, body.orderDetails?.Price ?? 0), FreeShipping = coupon.FreeShipping == true };
        });

        app.MapPost("greetingcardpage", (HttpContext ctx, GreetingCardPageViewModel body) =>
        {
            var user = User(ctx);
            var ids = body.GreetingCardPageTexts?.Select(t => t.TemplatePageTextId).ToList() ?? [];
            var template = seed.Templates.FirstOrDefault(t => ids.Count > 0 && ids.All(i => t.TemplatePages.Any(p => p.TemplatePageTexts.Any(x => x.TemplatePageTextId == i))))
                ?? throw Bad("The card's texts do not belong to one template.");
            var card = new ShopGreetingCard { Id = 501 + s.GreetingCards.Count, CustomerId = user.CustomerId, TemplateId = template.TemplateId, Page = body };
            s.GreetingCards.Add(card);
            return card.Id;
        });
        app.MapPost("GreetingCardOrder", (HttpContext ctx, GreetingCardOrderDto d) =>
        {
            Check(ctx, d);
            var card = s.GreetingCards.FirstOrDefault(g => g.Id == d.GreetingCardId && g.CustomerId == d.CustomerId) ?? throw Bad($"Greeting card {d.GreetingCardId} not found.");
            var price = seed.GreetingCardPrices.GetValueOrDefault(card.TemplateId)?.FirstOrDefault(p => p.Quantity == d.Quantity) ?? throw Bad($"No price for {d.Quantity} cards.");
            return Place(ctx, d, ProductCategory.GreetingCard, price.Price, price.Shipping);
        });
        app.MapPost("orderstatus", (HttpContext ctx, int orderId, int orderStatus) =>
        {
            var o = Find(orderId, User(ctx));
            o.OrderStatus = Enum.IsDefined(typeof(OrderStatus), orderStatus) ? (OrderStatus)orderStatus : throw Bad($"Unknown order status {orderStatus}");
            return Results.Json<object>(null);
        });

        app.MapPost("StripePayments", (HttpContext ctx, ChargeRequest body) => { User(ctx); throw Bad("Your card was declined."); });
        app.MapPost("stripe-intent", (HttpContext ctx, ChargeRequest body) =>
        {
            var user = User(ctx);
            if (body.Amount <= 0 || string.IsNullOrEmpty(body.CurrencyCode)) throw Bad("A payment needs an amount and a currency.");
            // Here an intent reaches succeeded only through SetIntentPaid, whereas with Stripe it
            // does once the customer confirms the payment.
            var i = new ShopIntent { Id = $"pi_test_{s.Intents.Count + 1}", Status = "requires_payment_method", Amount = body.Amount, CurrencyCode = body.CurrencyCode, Description = body.Description, EmailAddress = body.EmailAddress, CustomerId = user.CustomerId };
            i.ClientSecret = $"{i.Id}_secret_{Guid.NewGuid():N}";
            s.Intents.Add(i);
            return new StripePaymentIntentResponse { IntentId = i.Id, ClientSecret = i.ClientSecret };
        });
        app.MapGet("stripe-intent", (HttpContext ctx, string intentId) =>
        {
            var user = User(ctx);
            var i = s.Intents.FirstOrDefault(x => x.Id == intentId && x.CustomerId == user.CustomerId) ?? throw new ApiError(HttpStatusCode.NotFound, "Payment not found");
            return new StripePaymentIntentStatus { Status = i.Status };
        });
        app.MapGet("result-payment", (string payment_intent) =>
        {
            var status = s.Intents.FirstOrDefault(i => i.Id == payment_intent)?.Status ?? "unknown";
            return Results.Content($"<html><body><h1>Payment</h1><p>{WebUtility.HtmlEncode(payment_intent)}: {status}</p></body></html>", "text/html");
        });

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}
