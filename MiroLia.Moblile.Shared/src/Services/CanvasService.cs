/*
 * Keeps a canvas print order in the local LiteDB "orders" collection and takes it from adding
 * canvases, through pricing and coupon checks, to posting it to the server. The steps share state
 * through the stored Order. GetCanvasOrderReview writes the net Price and fills in Postage.
 * ValidateCoupon caps the discount against that Price and may set Postage to zero.
 * SubmitCanvasOrderToServer reads Price and Postage through .Value, so both must have been stored
 * before it runs.
 */
namespace MiroLia.Moblile.Shared.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MiroLia.Moblile.Shared.ApiClients;
    using MiroLia.Moblile.Shared.Dtos;
    using MiroLia.Moblile.Shared.Entities;
    using MiroLia.Moblile.Shared.Enums;
    using MiroLia.Moblile.Shared.ViewModels;

    using LiteDB;

    /// <summary>
    /// Builds on OrderService for the API client, settings, GetOrder and SaveOrder. Methods that
    /// touch the database directly open a short-lived LiteDatabase on settings.LocalDatabasePath
    /// and dispose of it when the using block ends.
    /// </summary>
    public class CanvasService : OrderService
    {
        public CanvasService(IApiClientBase apiClientBase, ISettings settings, ReferenceDataService referenceDataService)
            : base(apiClientBase, settings, referenceDataService)
        {
            
        }

        /// <summary>
        /// Looks the order up by id in the local store. The new canvas starts at quantity 1 with a
        /// fresh Guid, which is the key IncrementQuantity later uses to find it.
        /// </summary>
        public async Task<Canvas> AddCanvasToOrder(int orderId, string size, decimal price, string filePath)
        {
            using (var db = new LiteDatabase(this.settings.LocalDatabasePath))
            {
                // LiteDB's FindById returns null when no order has this id, and the Add below then
                // throws.
                var order = db.GetCollection<Order>("orders").FindById(orderId);

                var canvas = new Canvas()
                                 {
                                     Id = Guid.NewGuid(),
                                     Size = size,
                                     Price = price,
                                     Quantity = 1,
                                     LocalFilePath = filePath

                                 };

                order.Canvases.Add(canvas);
                await this.SaveOrder(order);

              return canvas;
            }
        }

        /// <summary>
        /// Changes one canvas's quantity by one step and writes the whole order back with Update.
        /// Any failure is logged and rethrown as an ApplicationException that carries only the
        /// original message, so the original exception type and stack trace are not passed on.
        /// </summary>
        public void IncrementQuantity(Guid id, int orderId, bool increase)
        {
            try
            {
                var order = this.GetOrder();
                var delta = increase ? 1 : -1;
                // First throws if no canvas has this id. A decrease stops at 1.
                var quantity = order.Canvases.First(x => x.Id == id).Quantity + delta;
                // For example, quantity 1 decreased gives 0, which Math.Max turns back into 1;
                // quantity 3 increased becomes 4.
                order.Canvases.First(x => x.Id == id).Quantity = Math.Max(1, quantity);

                using (var db = new LiteDatabase(this.settings.LocalDatabasePath))
                {
                    db.GetCollection<Order>("orders").Update(order);
                }
            }
            catch (Exception ex)
            {
                this.settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the review, settles shipping, stores the product total net of discount as
        /// order.Price, and waits synchronously for the save before returning.
        /// </summary>
        public CanvasOrderReviewModel GetCanvasOrderReview(int orderId, IList<ProductPriceViewModel> canvasPriceViewModels)
        {
            var order = this.GetOrder();

            var result = this.BuildCanvasOrderReviewModel(order, canvasPriceViewModels);

            // Stored postage is kept once it is set, so a coupon's free shipping (postage 0) is
            // not replaced by the list shipping price.
            if (order.Postage == null)
            {
                // Shipping is taken from the first price entry only, so an empty list makes First
                // throw.
                order.Postage = canvasPriceViewModels.First().ShippingPrice;
                result.ShippingCost = canvasPriceViewModels.First().ShippingPrice;
            }
            else
            {
                result.ShippingCost = order.Postage.Value;
            }

            result.Discount = order.Discount;

            var productsTotal = result.Canvases.Sum(x => x.Cost);
            if (order.Discount != null)
            {
                productsTotal -= order.Discount.Value;
            }

            // Example: sizes costing 20 and 10 with a stored discount of 5 give productsTotal 25.
            // With postage 4, Totalcost is 29, while order.Price keeps 25 for ValidateCoupon and
            // the submit step.
            result.Totalcost = productsTotal + order.Postage.Value;
            order.Price = productsTotal;
            this.SaveOrder(order).Wait();
            return result;
        }

        private CanvasOrderReviewModel BuildCanvasOrderReviewModel(Order order, IList<ProductPriceViewModel> priceViewModels)
        {
            var result = new CanvasOrderReviewModel();
            // Canvases of the same size are merged. Two size A canvases with quantities 2 and 1
            // become one line of quantity 3, costing A's list price times 3. First throws if a
            // size has no entry in the price list.
            var groups = order.Canvases.GroupBy(x => x.Size)
                .Select(y => new { Size = y.Key, Quantity = y.Sum(x => x.Quantity) });

            using (var db = new LiteDatabase(this.settings.LocalDatabasePath))
            {
                foreach (var group in groups)
                {
                    result.Canvases.Add(new CanvasOrderReviewModel.CanvasItem
                                            {
                                                Size = group.Size,
                                                Quantity = group.Quantity,
                                                Cost = priceViewModels.First(x => x.Size == group.Size).Price * group.Quantity,
                                                ProductId = -1,
                                                Name = group.Size
                                            });
                }
            }

            return result;
        }

        /// <summary>
        /// Sends the gross product total from the review, before any stored discount, to the coupon
        /// validator. It then records the returned discount, coupon id and free shipping on the
        /// order and saves it.
        /// </summary>
        public async Task<CouponResponseDto> ValidateCoupon(int orderId, string promoCode, Customer customer, IList<ProductPriceViewModel> canvasPriceViewModels)
        {
            var order = this.GetOrder();
            var review = this.BuildCanvasOrderReviewModel(order, canvasPriceViewModels);
            var couponRequestDto = new CouponRequestDto2()
                             {
                                 orderDetails = new OrderDetails()
                                 {
                                     OrderDate = DateTime.Now,
                                     ProductCategory = ProductsCategory.Canvas,
                                     Price = review.Canvases.Sum(x => x.Cost)
                                 },
                                 couponRequestDto = new CouponRequestDto()
                                 {
                                     Code = promoCode,
                                     OrderItemDetails = null
                                 },
                                 customer = customer

                             };

            var couponResponseDto = await this.apiClientBase.Post<CouponRequestDto2, CouponResponseDto>("couponvalidator2", couponRequestDto);

            // The discount is capped at order.Price. With a price of 25, a coupon worth 30 stores
            // 25, and one worth 10 stores 10. If Price is still null, the lifted comparison is
            // false and the coupon's full discount is stored.
            if (couponResponseDto.Discount >= order.Price)
            {
                order.Discount = order.Price;
            }
            else
            {
                order.Discount = couponResponseDto.Discount;
            }

            // The recorded coupon id goes to the server with the order.
            order.MiroLiaCouponId = couponResponseDto.Coupon.CouponId;
            // Without free shipping, any postage already stored is left as it is.
            if (couponResponseDto.FreeShipping)
            {
                order.Postage = 0;
            }

            await this.SaveOrder(order);
            return couponResponseDto;
        }

        /// <summary>
        /// Maps the stored order and the given address into an OrderCanvasDto, posts it together
        /// with the customer, and saves the returned server order id as FsOrderId. Errors are
        /// logged and rethrown as ApplicationException carrying only the message.
        /// </summary>
        public async Task SubmitCanvasOrderToServer(int orderId, Customer customer, Address address)
        {
            try
            {
                var order = this.GetOrder();
                // Price and Postage are read with .Value, so this throws unless
                // GetCanvasOrderReview stored them. Discount and coupon id pass through as stored.
                var orderCanvasDto = new OrderCanvasDto
                                      {
                                          ShipToName = address.Name,
                                          CustomerId = customer.CustomerId,
                                          ShipToAddressLine1 = address.AddressLine1,
                                          ShipToAddressLine2 = address.AddressLine2,
                                          ShipToTownCity = address.CityTown,
                                          ShipToCounty = address.County,
                                          ShipToPostCode = address.Postcode,
                                          ShipToCountry = address.Country,
                                          OrderPrice = order.Price.Value,
                                          ShippingCost = order.Postage.Value,
                                          Discount = order.Discount,
                                          OrderStatus = OrderStatus.Pending,
                                          ProductCategory = ProductCategory.Canvas,
                                          SourceDevice = order.Device,
                                          CouponId = order.MiroLiaCouponId
                                      };

                // Each canvas is sent as its own entry, not grouped by size as in the review. Each
                // one needs an FsPhotoId: a missing one makes .Value throw, which stops the submit
                // before anything is posted.
                foreach (var canvas in order.Canvases)
                {
                    orderCanvasDto.CanvasDtos.Add(new CanvasDto()
                                                              {
                                                                  PhotoId = canvas.FsPhotoId.Value,
                                                                  Quantity = canvas.Quantity,
                                                                  Size = canvas.Size
                                                              });
                }

                var orderResponse = await this.apiClientBase.Post<OrderCanvasDto, int>("OrderCanvas", orderCanvasDto, customer);
                // The int returned by the OrderCanvas endpoint becomes the order's server id.
                order.FsOrderId = orderResponse;

                using (var db = new LiteDatabase(this.settings.LocalDatabasePath))
                {
                    // Update writes the order back under its id so that FsOrderId is kept locally.
                    db.GetCollection<Order>("orders").Update(order);
                }
            }
            catch (Exception ex)
            {
                this.settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }
        }
    }
}
