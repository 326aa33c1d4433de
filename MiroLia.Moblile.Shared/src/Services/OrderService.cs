/*
 * Keeps a single shopping-cart order in a local LiteDB file and syncs it with the remote order API
 * from cart building through payment. The cart order is the first record in the "orders"
 * collection with no greeting card, and every public method reloads it through GetOrder or the
 * same query. SaveOrder is the single write path: it recalculates Price from the order's product
 * lists with prices from reference data and app settings. Checkout runs in this order:
 * SubmitOrderToServer stores the server order id in FsOrderId, coupon validation, shipping and
 * cost updates use that id, and payment then SetOrderAsComplete report completion and delete the
 * local record.
 */
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Helpers;
using LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Moblile.Shared.Services
{
    /// <summary>
    /// Each method opens and disposes its own LiteDatabase on settings.LocalDatabasePath, so no
    /// connection or order object is held between calls.
    /// </summary>
    public class OrderService
    {
        /// <summary>
        /// Sends the HTTP requests to the order, shipping, coupon, photo and payment endpoints; a
        /// null customer argument is passed where the call is made without one.
        /// </summary>
        protected readonly IApiClientBase apiClientBase;
        /// <summary>
        /// Supplies the local database path and the release flag that picks the key below.
        /// </summary>
        protected readonly ISettings settings;
        protected readonly ReferenceDataService referenceDataService;

        /// <summary>
        /// Returns one of two fixed strings, chosen only by settings.ReleaseMode.
        /// </summary>
        public string StripeApiKey
        {
            get
            {
                // True returns the first string and false returns the second; no other setting is
                // read.
                if (settings.ReleaseMode)
                {
                    return "STRIPE_LIVE_SECRET_KEY_PLACEHOLDER";
                }
                else
                {
                    return "STRIPE_TEST_SECRET_KEY_PLACEHOLDER";
                }
            }
        }

        public OrderService(IApiClientBase apiClientBase, ISettings settings, ReferenceDataService referenceDataService)
        {
            this.apiClientBase = apiClientBase;
            this.settings = settings;
            this.referenceDataService = referenceDataService;
        }

        /// <summary>
        /// Returns the cart order, or null when none exists yet. Callers that go on to use fields
        /// of the result without a check need SaveInitialOrder to have run first.
        /// </summary>
        public Order GetOrder()
        {
            Order order = null;
            // The database is disposed when the block ends, but the returned Order stays a plain
            // object, so changes to it persist only through SaveOrder.
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderCollection = db.GetCollection<Order>("orders");

                // The cart's order; a greeting card keeps an order of its own (GreetingCardService).
                order = orderCollection.FindAll().FirstOrDefault(o => o.GreeetingCard == null);
            }
            return order;
        }

        /// <summary>
        /// Creates the cart order only when none exists, so repeated calls return the same record.
        /// An existing order is returned as it is, and the device and countryCode arguments are
        /// then ignored.
        /// </summary>
        public Order SaveInitialOrder(string device, string countryCode)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderCollection = db.GetCollection<Order>("orders");

                var order = orderCollection.FindAll().FirstOrDefault(o => o.GreeetingCard == null);

                if (order != null)
                {
                    return order;
                }

               // A new order starts as Pending with empty pricing fields; Price is first set when
               // SaveOrder runs.
               order = new Order { OrderStatus = OrderStatus.Pending.ToString(), Device = device,
                    CountryCode = countryCode};

               orderCollection.Insert(order);

                return order;
            }
        }

        /// <summary>
        /// Stamps the local modification time, then replaces Price with CalculateOrderCost before
        /// the update. Any Price a caller assigned beforehand is therefore overwritten, and the
        /// stored price is always the undiscounted product cost.
        /// </summary>
        public async Task<Order> SaveOrder(Order order)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderCollection = db.GetCollection<Order>("orders");

                order.DateLastModifid = DateTime.Now;
                // The database handle stays open across this await, because the cost calculation
                // may open its own handles and call the network for prices.
                order.Price = await CalculateOrderCost(order, order.CountryCode);
  
                orderCollection.Update(order);

                return order;
            }
        }

        /// <summary>
        /// Deletes by local LiteDB id, not by the server's FsOrderId.
        /// </summary>
        public void DeletOrder(int orderId)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderCollection = db.GetCollection<Order>("orders");

               orderCollection.Delete(orderId);
            }
        }

        /// <summary>
        /// Empties one whole product category of the cart order, then saves, which reprices the
        /// order without that category.
        /// </summary>
        public async Task DeleteProduct(ProductCategory productCategory)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderCollection = db.GetCollection<Order>("orders");

                var order = orderCollection.FindAll().FirstOrDefault(o => o.GreeetingCard == null);

                switch (productCategory)
                {
                    case ProductCategory.PhotoPrint:
                        order.PhotoPrints = new List<PhotoPrint>();
                        break;
                    case ProductCategory.PhotoBlock:
                        order.PhotoBlocks = new List<PhotoBlock>();
                        break;
                    case ProductCategory.FramedPrint:
                        order.FramedPrints = new List<FramedPrint>();
                        break;
                    case ProductCategory.Canvas:
                        order.Canvases = new List<Canvas>();
                        break;
                    // Unknown or other categories change nothing, but the order is still saved and
                    // so still repriced.
                    default:
                        break;
                }       
   
                // SaveOrder opens its own database handle while this method's handle is still
                // open.
                await SaveOrder(order);
            }
        }

        /// <summary>
        /// Builds the print summary, fixes the shipping cost once, applies the discount and saves.
        /// Worked example: print lines costing 10 and 6 give 16, a discount of 2 leaves 14, and
        /// postage of 3 makes Totalcost 17.
        /// </summary>
        public async Task<PrintsOrderReviewModel> GetPrintsOrderReview(int orderId)
        {
            Order order = this.GetOrder();

            var printsOrderReviewModel = await this.BuildPrintsOrderReviewModel(order);

            var orderItemDetails = GetOrderItemsSummary(printsOrderReviewModel);

            // Shipping is fetched from the server only while Postage is unset. A value stored
            // earlier is reused, including the 0 set by a free-shipping coupon.
            if (!order.Postage.HasValue)
            {
                var shippingCost = await GetShippingCost(orderItemDetails);
                order.Postage = shippingCost;
                printsOrderReviewModel.ShippingCost = shippingCost;
            }
            else
            {
                printsOrderReviewModel.ShippingCost = order.Postage.Value;
            }

            printsOrderReviewModel.Discount = order.Discount;

            // Sums the costs of the print lines only; the other product categories are not part of
            // this review.
            decimal? orderCost = printsOrderReviewModel.Prints.Sum(x => x.Cost);

            if (order.Discount.HasValue)
            {
                orderCost -= order.Discount.Value;
            }

            // Postage.Value is safe here because both branches above leave Postage set.
            printsOrderReviewModel.Totalcost = orderCost.Value + order.Postage.Value;

            // The discounted cost assigned here is replaced by SaveOrder's own recalculation on
            // the next line.
            order.Price = orderCost;

            await this.SaveOrder(order);

            return printsOrderReviewModel;
        }

        /// <summary>
        /// Turns the photo prints into one review line per print size, with cost, product id and
        /// name taken from app settings.
        /// </summary>
        private async Task<PrintsOrderReviewModel> BuildPrintsOrderReviewModel(Order order)
        {
            var printsOrderReviewModel = new PrintsOrderReviewModel();

            // Groups all PhotoPrint entries of the same size and adds up the quantities of their
            // selected photos. Two entries of one size with photo quantities 2 and 3 give a single
            // line with quantity 5. The query is deferred and only runs in the loop below.
            var groups = from y
                       in order.PhotoPrints
                         group y by y.PrintSize
                   into g
                   select new
                   {
                       Size = g.Key,
                       Quantity = g.Sum(x => x.SelectedPhotos.Sum(z => z.Quantity))
                   };

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var appSettingsCollection = db.GetCollection<AppSettings>("appsettings");

                // App settings stored locally are used first; only the first stored record is
                // read.
                var appSettings = appSettingsCollection.FindAll().FirstOrDefault();

                // When nothing is stored, the settings are fetched for the order's country and
                // used for this call only, without being written to the local collection.
                if(appSettings == null)
                {
                    appSettings = await  this.referenceDataService.GetAppSettings(order.CountryCode);
                }

                foreach (var group in groups)
                {
                    printsOrderReviewModel.Prints.Add(new PrintsOrderReviewModel.PrintItem
                    {
                        Size = group.Size,
                        Quantity = group.Quantity,
                        Cost = appSettings.GetPrintCost(group.Size, group.Quantity),
                        ProductId = appSettings.GetProductId(group.Size),
                        Name = appSettings.GetProductName(group.Size)
                    });
                }


            }

            return printsOrderReviewModel;
        }

        /// <summary>
        /// Asks the server for the shipping cost of the given item lines, with no customer
        /// attached.
        /// </summary>
        public async Task<decimal> GetShippingCost(IList<OrderItemDetail> orderItemDetails)
        {
            return await this.apiClientBase.Post<IList<OrderItemDetail>, decimal>("OrderShippingCost", orderItemDetails, null);
        }

        /// <summary>
        /// Validates a promo code against the server order, so FsOrderId must already be set by
        /// SubmitOrderToServer.
        /// </summary>
        public async Task ValidateCoupon(int orderId, string promoCode, Customer customer)
        {
            var order = GetOrder();

            var dto = new MultiProductCouponRequestDto { Code = promoCode };

            var response = await this.apiClientBase.Post<MultiProductCouponRequestDto, MultiProductCouponResponeDto>($"OrderMultiProduct/{order.FsOrderId}/validate-coupon", dto, null);

            // Caps the discount at the product price. With Price 20 and TotalDiscount 25, Discount
            // becomes 20; with TotalDiscount 5, it stays 5.
            if (response.TotalDiscount >= order.Price)
            {
                order.Discount = order.Price;
            }
            else
            {
                order.Discount = response.TotalDiscount;
            }

            order.MiroLiaCouponId = response.CouponId;

            // Free shipping sets Postage to 0 directly, and FreeDelivery keeps
            // GetCartCheckoutViewModel from charging delivery later.
            if (response.FreeShipping)
            {
                order.FreeDelivery = true;
                order.Postage = 0;
            }

           await this.SaveOrder(order);
        }

        /// <summary>
        /// Clears the discount, coupon and free-delivery flag. Postage is left as it is until
        /// GetCartCheckoutViewModel fetches it again.
        /// </summary>
        public async Task RemoveDiscount()
        {
            var order = GetOrder();

            order.Discount = null;
            order.MiroLiaCouponId = null;
            order.FreeDelivery = false;

            await this.SaveOrder(order);
        }

        /// <summary>
        /// Charges first and then marks the order complete; if the charge request throws,
        /// completion and the local delete do not run.
        /// </summary>
        public async Task SubmitPayment(ChargeRequest request, Customer customer, int fsOrderId, int orderId)
        {
            await this.apiClientBase.Post<ChargeRequest, string>("StripePayments", request, customer);
            
            await this.SetOrderAsComplete(customer, fsOrderId, orderId);


        }

        /// <summary>
        /// Starts a payment intent on the server and returns its response unchanged.
        /// </summary>
        public async Task<StripePaymentIntentResponse> SubmitPaymentIntent(ChargeRequest request, Customer customer)
        {
            return await this.apiClientBase.Post<ChargeRequest, StripePaymentIntentResponse>("stripe-intent", request, customer);
        }

        /// <summary>
        /// Reports whether the server's intent status is paid. A null response or any status other
        /// than "succeeded" gives false.
        /// </summary>
        public async Task<bool> IsIntentPaid(string intentId, Customer customer)
        {
            var status =  await this.apiClientBase.Get<StripePaymentIntentStatus>($"stripe-intent?intentId={intentId}", customer);

            if(status == null)
            {
                return false;
            }

            if (status.Status != "succeeded")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// fsOrderId is the server order id used in the status request, and orderId is the local
        /// LiteDB id used for the delete.
        /// </summary>
        public async Task SetOrderAsComplete(Customer customer, int fsOrderId, int orderId)
        {
          // The status travels as the enum's integer value in the query string, with no request
          // body.
          await this.apiClientBase.Post<object, object>($"orderstatus?orderId={fsOrderId}&orderStatus={(int)OrderStatus.Complete}", null, customer);

          // The local delete runs only after the status request returns without throwing.
          DeletOrder(orderId);
        }

        /// <summary>
        /// Uploads image bytes for the customer, then stores the server's photo id on the matching
        /// selected photo so that SubmitOrderToServer includes it.
        /// </summary>
        public async Task<bool> UploadPhoto(byte[] imageData, int orderId, string sizeCode, string identifer, Customer customer)
        {
            try
            {
                var result = await this.apiClientBase.UploadPhoto($"picture/{customer.CustomerId}", imageData, customer);

                var order = GetOrder();

                // Finds the PhotoPrint group whose PrintSize equals sizeCode, then the selected
                // photo with the given identifier; only photo prints are matched here.
                var photo = order.PhotoPrints.FirstOrDefault(x => x.PrintSize == sizeCode).SelectedPhotos.FirstOrDefault(x => x.Identifier == identifer);

                    // The upload result is parsed as an integer photo id, and int.Parse throws
                    // FormatException for any text that is not a number.
                    photo.FsPhotoId = int.Parse(result);

                await this.SaveOrder(order);

                return true;
                
            }
            catch (Exception)
            {
                // The catch rethrows the original exception without changing it.
                throw;
            }
        }

        /// <summary>
        /// Builds the multi-product order request from the local cart and the shipping address,
        /// posts it, and saves the returned server id as FsOrderId.
        /// </summary>
        public async Task SubmitOrderToServer(int orderId, Customer customer, Address address, string countryCode)
        {
            var order = this.GetOrder();

            string currencyCode = null;
            // "GB" selects GBP, and every other country code, null included, selects EUR.
            if (countryCode == "GB")
            {
                currencyCode = "GBP";
            }
            else
            {
                currencyCode = "EUR";
            }

            var dto = new OrderMultiProductDto()
            {
                FsOrderId = order.FsOrderId,
                ShipToName = address.Name,
                CustomerId = customer.CustomerId,
                ShipToAddressLine1 = address.AddressLine1,
                ShipToAddressLine2 = address.AddressLine2,
                ShipToTownCity = address.CityTown,
                ShipToCounty = address.County,
                ShipToPostCode = address.Postcode,
                ShipToCountry = address.Country,
                OrderStatus = OrderStatus.Pending,
                ProductCategory = ProductCategory.Unknown,
                SourceDevice = order.Device,
                CouponId = order.MiroLiaCouponId,
                CurrencyCode = currencyCode,
                CountryCode = countryCode
            };


            // Product price ids for the print lines come from app settings fetched for the
            // customer's own country code.
            var appSettings = await this.referenceDataService.GetAppSettings(customer.CountryCode);

            if (order.PhotoPrints.Any())
            {
                foreach (var photoPrint in order.PhotoPrints)
                {
                    if (photoPrint.SelectedPhotos != null && photoPrint.SelectedPhotos.Any())
                    {
                        // Only photos with a server photo id are sent, so photos that were never
                        // uploaded through UploadPhoto are left out of the request.
                        foreach (var photo in photoPrint.SelectedPhotos.Where(x => x.FsPhotoId.HasValue))
                        {
                            dto.OrderPhotoPrintItems.Add(new OrderPhotoPrintItemDto
                            {
                                ImageId = photo.FsPhotoId.Value,
                                ItemDescription = PrintSizeCode.GetDisplaySize(photoPrint.PrintSize),
                                PrintSizeCode = photoPrint.PrintSize,
                                ProductPriceId = appSettings.GetProductId(photoPrint.PrintSize),
                                Quantity = photo.Quantity
                            });
                        }

                    }
                }
            }

            if (order.PhotoBlocks != null && order.PhotoBlocks.Any())
            {
                foreach (var photoBlock in order.PhotoBlocks)
                {
                    // Blocks, framed prints and canvases follow the same rule: an item without
                    // FsPhotoId is skipped.
                    if (photoBlock.FsPhotoId.HasValue)
                    {
                        dto.PhotoBlockDtos.Add(new PhotoBlockDto
                        {
                            PhotoId = photoBlock.FsPhotoId.Value,
                            Quantity = photoBlock.Quantity,
                            Size = photoBlock.Size
                        });
                    }
                }
            }

            if (order.FramedPrints != null && order.FramedPrints.Any())
            {
                foreach (var framedPrint in order.FramedPrints)
                {
                    if (framedPrint.FsPhotoId.HasValue)
                    {
                        dto.FramedPrintDtos.Add(new FramedPrintDto
                        {
                            PhotoId = framedPrint.FsPhotoId.Value,
                            Quantity = framedPrint.Quantity,
                            Size = framedPrint.Size
                        });
                    }
                }
            }

            if (order.Canvases != null && order.Canvases.Any())
            {
                foreach (var canvas in order.Canvases)
                {
                    if (canvas.FsPhotoId.HasValue)
                    {
                        dto.CanvasDtos.Add(new CanvasDto
                        {
                            PhotoId = canvas.FsPhotoId.Value,
                            Quantity = canvas.Quantity,
                            Size = canvas.Size
                        });
                    }
                }
            }

            // The dto carries any FsOrderId already stored, and the id the server returns replaces
            // it locally.
            var fsOrderId = await this.apiClientBase.Post<OrderMultiProductDto, int>("OrderMultiProduct", dto, customer);

            order.FsOrderId = fsOrderId;

            await SaveOrder(order);
        }

        /// <summary>
        /// Builds at most one cart line per non-empty product category, in the order prints,
        /// blocks, canvases and framed prints. Returns an empty list when no cart order exists.
        /// </summary>
        public IList<CartItem> GetCartItems()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orderItems = new List<CartItem>();

                var orderCollection = db.GetCollection<Order>("orders");

                var order = orderCollection.FindAll().FirstOrDefault(o => o.GreeetingCard == null);

                if (order == null)
                {
                    return orderItems;
                }

                if (order.PhotoPrints.Any())
                {
                    var orderItem = new CartItem();
                    orderItem.OrderId = order.Id;
                    orderItem.ProductCategory = ProductCategory.PhotoPrint;
                    orderItem.Name = "Prints";

                    string description = null;
                    foreach (var photoPrint in order.PhotoPrints)
                    {
                        if (photoPrint.SelectedPhotos.Any())
                        {
                            // Appends one text line per print size with its number of selected
                            // photos. This is a photo count, not the sum of photo quantities used
                            // for pricing.
                            description = $"{description}{PrintSizeCode.GetDisplaySize(photoPrint.PrintSize)}    ({photoPrint.SelectedPhotos.Count()})\n";
                        }
                    }
                    orderItem.Description = description;
                    orderItems.Add(orderItem);
                }

                if (order.PhotoBlocks.Any())
                {
                    var orderItem = new CartItem();
                    orderItem.OrderId = order.Id;
                    orderItem.ProductCategory = ProductCategory.PhotoBlock;
                    orderItem.Name = "Photo Blocks";
                    // Blocks, canvases and framed prints show the summed Quantity of their items
                    // instead.
                    orderItem.Description = $"Photo Blocks  ({order.PhotoBlocks.Sum(x => x.Quantity)})";
                    orderItems.Add(orderItem);
                }

                if (order.Canvases.Any())
                {
                    var orderItem = new CartItem();
                    orderItem.OrderId = order.Id;
                    orderItem.ProductCategory = ProductCategory.Canvas;
                    orderItem.Name = "Premium Canvas Prints";
                    orderItem.Description = $"Canvases  ({order.Canvases.Sum(x => x.Quantity)})";
                    orderItems.Add(orderItem);
                }

                if (order.FramedPrints.Any())
                {
                    var orderItem = new CartItem();
                    orderItem.OrderId = order.Id;
                    orderItem.ProductCategory = ProductCategory.FramedPrint;
                    orderItem.Name = "Framed Prints";
                    orderItem.Description = $"Framed Prints ({order.FramedPrints.Sum(x => x.Quantity)})";
                    orderItems.Add(orderItem);
                }

                return orderItems;

            }
        }

        /// <summary>
        /// Counts non-empty product categories rather than items, so the result runs from 0 to 4;
        /// an order with 10 canvases and 2 photo blocks gives 2.
        /// </summary>
        public int GetCartCount()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
               
                var orderCollection = db.GetCollection<Order>("orders");

                var order = orderCollection.FindAll().FirstOrDefault(o => o.GreeetingCard == null);

                if (order == null)
                {
                    return 0;
                }

                int count = 0;

                if (order.PhotoPrints.Any())
                {
                    count++;
                }

                if (order.PhotoBlocks.Any())
                {
                    count++;
                }

                if (order.FramedPrints.Any())
                {
                    count++;
                }

                if (order.Canvases.Any())
                {
                    count++;
                }

                return count;

            }
        }

        /// <summary>
        /// Copies each print review line into the item detail shape that the shipping cost request
        /// takes.
        /// </summary>
        private IList<OrderItemDetail> GetOrderItemsSummary(PrintsOrderReviewModel reviewModel)
        {
            var orderItems = new List<OrderItemDetail>();

            foreach (var item in reviewModel.Prints)
            {
                orderItems.Add(new OrderItemDetail
                {
                    ProductId = item.ProductId,
                    ProductName = item.Name,
                    Quantity = item.Quantity,
                    Price = item.Cost
                });
            }

            return orderItems;
        }

        /// <summary>
        /// Adds up the cost of each non-empty product category; countryCode picks the price lists
        /// for blocks, framed prints and canvases.
        /// </summary>
        private async Task<decimal> CalculateOrderCost(Order order, string countryCode)
        {

            // The total starts at 0, so Value at the end never fails even when every list is
            // empty.
            decimal? totalCost = 0;

            if (order.PhotoPrints.Any())
            {
                var printsOrderReviewModel = await this.BuildPrintsOrderReviewModel(order);

                var prints = printsOrderReviewModel.Prints;

                var printsCost = prints.Sum(x => x.Cost);

                totalCost += printsCost;
                
            }

            if (order.PhotoBlocks.Any())
            {
                var priceViewModels = await this.referenceDataService.GetProductPrices(ProductCategory.PhotoBlock, countryCode);

                var photoBlocks = await BuildPhotoBlocksOrderReviewModel(order, priceViewModels);

                var blocks = photoBlocks.PhotoBlocks.Sum(x => x.Cost);

                totalCost += blocks;
            }


            if (order.FramedPrints.Any())
            {
                var priceViewModels = await this.referenceDataService.GetProductPrices(ProductCategory.FramedPrint, countryCode);

                // Framed prints use the first price entry for every size. Three framed prints with
                // a first price of 25 cost 75.
                var framedPrintsCost = order.FramedPrints.Sum(x => x.Quantity) * priceViewModels.First().Price;

                totalCost += framedPrintsCost;
            }

            if (order.Canvases.Any())
            {

                var priceViewModels = await this.referenceDataService.GetProductPrices(ProductCategory.Canvas, countryCode);

                var canvases = this.BuildCanvasOrderReviewModel(order, priceViewModels);

                var canvasesCost = canvases.Canvases.Sum(x => x.Cost);

                totalCost += canvasesCost;
            }

            return totalCost.Value;
        }

        /// <summary>
        /// Prices photo blocks per size as the matching price entry times the summed quantity;
        /// First throws when no price entry has that size.
        /// </summary>
        private async Task<PhotoBlockOrderReviewModel> BuildPhotoBlocksOrderReviewModel(Order order, IList<ProductPriceViewModel> photoBlockPriceViewModels)
        {
            var photoBlockReviewModel = new PhotoBlockOrderReviewModel();

            var groups = from y in order.PhotoBlocks
                         group y by y.Size
                   into g
                         select new
                         {
                             Size = g.Key,
                             Quantity = g.Sum(x => x.Quantity)
                         };

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var appSettingsCollection = db.GetCollection<AppSettings>("appsettings");

                var appSettings = appSettingsCollection.FindAll().FirstOrDefault();

                if (appSettings == null)
                {
                    appSettings = await this.referenceDataService.GetAppSettings(order.CountryCode);
                }

                foreach (var group in groups)
                {
                    // App settings are loaded here, but each block line takes its price from the
                    // passed price list and uses -1 as its product id and the size as its name.
                    photoBlockReviewModel.PhotoBlocks.Add(new PhotoBlockOrderReviewModel.PhotoBlockItem
                    {
                        Size = group.Size,
                        Quantity = group.Quantity,
                        Cost = photoBlockPriceViewModels.First(x => x.Size == group.Size).Price * group.Quantity,
                        ProductId = -1,
                        Name = group.Size
                    });
                }


            }

            return photoBlockReviewModel;
        }

        /// <summary>
        /// Prices canvases the same way as photo blocks: for each size, the matching price entry
        /// times the summed quantity, with product id -1.
        /// </summary>
        private CanvasOrderReviewModel BuildCanvasOrderReviewModel(Order order, IList<ProductPriceViewModel> priceViewModels)
        {
            var canvasOrderReviewModel = new CanvasOrderReviewModel();

            var groups = from y in order.Canvases
                         group y by y.Size
                   into g
                         select new
                         {
                             Size = g.Key,
                             Quantity = g.Sum(x => x.Quantity)
                         };

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                foreach (var group in groups)
                {
                    // Two canvases of one size at a price of 40 give a single line costing 80.
                    canvasOrderReviewModel.Canvases.Add(new CanvasOrderReviewModel.CanvasItem
                    {
                        Size = group.Size,
                        Quantity = group.Quantity,
                        Cost = priceViewModels.First(x => x.Size == group.Size).Price * group.Quantity,
                        ProductId = -1,
                        Name = group.Size
                    });
                }
            }

            return canvasOrderReviewModel;
        }

        /// <summary>
        /// Fetches delivery cost for the server order, stores it as Postage, saves, and returns
        /// product, delivery, discount and total figures.
        /// </summary>
        public async Task<CartCheckoutViewModel> GetCartCheckoutViewModel()
        {
            var order = GetOrder();

            // This request uses FsOrderId, so SubmitOrderToServer must have run before it.
            var deliveryCosts = await this.apiClientBase.Get<decimal>($"OrderMultiProduct/{order.FsOrderId}/shipping-costs", null);

            decimal deliveyCost = 0;

            // A free-shipping coupon keeps delivery at 0 even when the server quotes a cost.
            if (!order.FreeDelivery)
            {
                deliveyCost = deliveryCosts;
            }

            order.Postage = deliveyCost;

            await this.SaveOrder(order);

            var viewModel = new CartCheckoutViewModel
            {
                ProductCosts = order.Price.Value,
                DeliveryCosts = deliveyCost,
                TotalCosts = order.Price.Value + deliveyCost
            };

            viewModel.DiscountCosts = order.Discount;

            // Worked example: Price 30, delivery 4.5 and discount 5 give TotalCosts 29.5. The
            // discount is applied here because the stored Price excludes it.
            if (order.Discount.HasValue)
            {
                viewModel.TotalCosts = viewModel.TotalCosts - order.Discount.Value;
            }

            return viewModel;
        }

        /// <summary>
        /// Sends the stored product cost, postage, coupon and discount for the server order. Price
        /// and Postage must already be set, by SaveOrder and GetCartCheckoutViewModel, or .Value
        /// throws InvalidOperationException.
        /// </summary>
        public async Task UpdateOrderCosts(Customer customer)
        {
            var order = GetOrder();

            var dto = new UpdateOrderCostsDto
            {
                ProductCosts = order.Price.Value,
                ShippingCosts = order.Postage.Value,
                CouponId = order.MiroLiaCouponId
            };

            // Without a stored discount the dto's Discount keeps its default value.
            if (order.Discount.HasValue) 
            {
                dto.Discount = order.Discount.Value;
            }

            await this.apiClientBase.Post<UpdateOrderCostsDto, string>($"OrderMultiProduct/{order.FsOrderId}/order-costs", dto, customer);
            
        }

    }
}
