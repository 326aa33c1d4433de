/*
 * Keeps one photo-block order in a local LiteDB file and sends it to a remote API. Each method
 * opens its own LiteDatabase on settings.LocalDatabasePath, works on the "orders" collection, and
 * disposes it before returning. The order being worked on is the first stored order whose
 * GreeetingCard is null, and GetOrder is how most methods load it. A typical sequence is:
 * SaveInitalPhotoBlock, then AddPhotoBlockToOrder, then UploadPhoto with AddPhotoToPhotoBlock,
 * then GetPhotoBlockOrderReview and optionally ValidateCoupon, then SubmitOrderToServer, then
 * SetOrderAsComplete. SubmitOrderToServer reads values that only those earlier steps fill in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiroLia.Moblile.Shared.ViewModels;
using MiroLia.Moblile.Shared.Entities;
using LiteDB;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.ApiClients;

namespace MiroLia.Moblile.Shared.Services
{
    public class PhotoBlockService
    {
        private readonly IApiClientBase apiClientBase;
        private readonly ISettings settings;
        private readonly ReferenceDataService referenceDataService;

        public PhotoBlockService(IApiClientBase apiClientBase, ISettings settings, ReferenceDataService referenceDataService)
        {
            this.apiClientBase = apiClientBase;
            this.settings = settings;
            this.referenceDataService = referenceDataService;
        }

        /// <summary>
        /// Returns the existing order that has no greeting card, so repeated calls reuse one order
        /// rather than inserting another; device and countryCode are only written when a new
        /// Pending order is created.
        /// </summary>
        public Order SaveInitalPhotoBlock(string device, string countryCode)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<Order>("orders");

                var order = col.FindAll().FirstOrDefault(o => o.GreeetingCard == null);
                if (order != null)
                {
                    return order;
                }

                order = new Order
                {
                    OrderStatus = OrderStatus.Pending.ToString(),
                    Device = device,
                    CountryCode = countryCode
                };

                col.Insert(order);
                return order;
            }
        }


        public PhotoBlock AddPhotoBlockToOrder(int orderId, string size, decimal price, string filePath)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                // FindById returns null for an unknown id, and the Add below would then throw, so
                // orderId must name a stored order.
                var order = db.GetCollection<Order>("orders").FindById(orderId);

                // Each block gets a fresh Guid, which AddPhotoToPhotoBlock and IncrementQuantity
                // later use to find it again; quantity always starts at 1.
                var photoBlock = new PhotoBlock
                {
                    Id = Guid.NewGuid(),
                    Size = size,
                    Price = price,
                    Quantity = 1,
                    LocalFilePath = filePath
                };

                order.PhotoBlocks.Add(photoBlock);
                // Goes through SaveOrder so DateLastModifid is stamped, unlike the direct Update
                // calls elsewhere.
                SaveOrder(order);
                return photoBlock;
            }


        }

        public async Task<int> UploadPhoto(byte[] bytes, Customer customer)
        {
            // The server answers with the new photo id as text; int.Parse throws FormatException
            // if that text is not an integer.
            var photoId = await apiClientBase.UploadPhoto($"picture/{customer.CustomerId}", bytes, customer);
            return int.Parse(photoId);
        }

        public void AddPhotoToPhotoBlock(Guid id, int orderId, int photoId)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<Order>("orders");
                var order = col.FindById(orderId);

                // First throws InvalidOperationException when no block has this id; Update then
                // rewrites the whole order document.
                order.PhotoBlocks.First(x => x.Id == id).FsPhotoId = photoId;
                col.Update(order);
            }
        }

        /// <summary>
        /// Moves the quantity by one in either direction; a decrease stops at 1.
        /// </summary>
        public void IncrementQuantity(Guid id, int orderId, bool increase)
        {
            try
            {
                // Loads the order from GetOrder, not by orderId. Example: a quantity of 1 with
                // increase false gives 0, which Math.Max raises back to 1.
                var order = GetOrder();
                var delta = increase ? 1 : -1;
                var newQty = order.PhotoBlocks.First(x => x.Id == id).Quantity + delta;

                order.PhotoBlocks.First(x => x.Id == id).Quantity = Math.Max(1, newQty);

                using (var db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var col = db.GetCollection<Order>("orders");
                    col.Update(order);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, then rethrown as an ApplicationException that carries
                // only the message text.
                settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }
        }

        public async Task SubmitOrderToServer(int orderId, Customer customer, Address address)
        {
            try
            {
                // Price and Postage must already have values (GetPhotoBlockOrderReview sets both),
                // and every block needs an FsPhotoId; otherwise a .Value read throws, which is
                // logged and rethrown below.
                var order = GetOrder();
                var orderPhotoBlockDto = new OrderPhotoBlockDto()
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
                    ProductCategory = ProductCategory.PhotoBlock,
                    SourceDevice = order.Device,
                    CouponId = order.MiroLiaCouponId
                };

                // Sends one line per stored block, so two blocks of the same size stay separate
                // here, unlike in the review grouping.
                foreach (var orderItem in order.PhotoBlocks)
                {
                    orderPhotoBlockDto.PhotoBlockDtos.Add(
                        new PhotoBlockDto()
                        {
                            PhotoId = orderItem.FsPhotoId.Value,
                            Quantity = orderItem.Quantity,
                            Size = orderItem.Size
                        });
                }
                // The id the server returns is stored as FsOrderId, and the order is written back
                // so that the id persists.
                var fsOrderId = await apiClientBase.Post<OrderPhotoBlockDto, int>("OrderPhotoBlock", orderPhotoBlockDto, customer);
                order.FsOrderId = fsOrderId;

                using (var db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var col = db.GetCollection<Order>("orders");
                    col.Update(order);
                }
            }
            catch (Exception ex)
            {

                settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Reads every stored order and picks the first one without a greeting card; returns null
        /// when there is none.
        /// </summary>
        public Order GetOrder()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<Order>("orders");
                var order = col.FindAll().FirstOrDefault(o => o.GreeetingCard == null);
                return order;
            }
        }

        /// <summary>
        /// Stamps local time as DateLastModifid, replaces the stored document with this one, and
        /// returns the same instance.
        /// </summary>
        public Order SaveOrder(Order order)
        {

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<Order>("orders");
                order.DateLastModifid = DateTime.Now;
                col.Update(order);
                return order;

            }
        }

        public async Task<PhotoBlockOrderReviewModel> GetPhotoBlockOrderReview(int orderId, IList<ProductPriceViewModel> photoBlockPriceViewModels)
        {
            var order = GetOrder();
            var photoBlockOrderReviewModel = await BuildPhotoBlocksOrderReviewModel(order, photoBlockPriceViewModels);

            // Shipping from the price list is only filled in when no postage is stored, so a
            // free-shipping coupon's zero postage is not overwritten on the next review.
            if (!order.Postage.HasValue)
            {
                order.Postage = photoBlockPriceViewModels.First().ShippingPrice;
                photoBlockOrderReviewModel.ShippingCost = photoBlockPriceViewModels.First().ShippingPrice;
            }
            else
            {
                photoBlockOrderReviewModel.ShippingCost = order.Postage.Value;
            }

            photoBlockOrderReviewModel.Discount = order.Discount;

            // Sums the per-size costs built by BuildPhotoBlocksOrderReviewModel.
            decimal totalOrderCost = photoBlockOrderReviewModel.PhotoBlocks.Sum(x => x.Cost);

            if (order.Discount.HasValue)
            {
                totalOrderCost -= order.Discount.Value;
            }

            // The total is the block cost minus the discount plus postage, e.g. 30.00 - 5.00 +
            // 3.50 = 28.50; the stored Price leaves postage and the discount out.
            photoBlockOrderReviewModel.Totalcost = totalOrderCost + order.Postage.Value;

            // The stored Price is the block total only; ValidateCoupon uses it as the cap for a
            // discount.
            order.Price = photoBlockOrderReviewModel.PhotoBlocks.Sum(x => x.Cost);
            SaveOrder(order);
            return photoBlockOrderReviewModel;
        }

        /// <summary>
        /// Groups blocks by size and adds up their quantities. For example, two "10x10" blocks with
        /// quantities 1 and 2 become one item with quantity 3, costed at that size's price times 3.
        /// First throws if the price list has no entry for a size.
        /// </summary>
        private async Task<PhotoBlockOrderReviewModel> BuildPhotoBlocksOrderReviewModel(Order order, IList<ProductPriceViewModel> photoBlockPriceViewModels)
        {
            var photoBlockOrderReviewModel = new PhotoBlockOrderReviewModel();

            var groups = order.PhotoBlocks.GroupBy(x => x.Size).Select(y => new { Size = y.Key, Quantity = y.Sum(x => x.Quantity) });

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {

                // When no AppSettings document is stored, it awaits
                // referenceDataService.GetAppSettings for the order's country code before it
                // builds the items.
                var appSetting = db.GetCollection<AppSettings>("appsettings").FindAll().FirstOrDefault();

                if (appSetting == null)
                {
                    await referenceDataService.GetAppSettings(order.CountryCode);
                }

                foreach (var group in groups)
                {
                    photoBlockOrderReviewModel.PhotoBlocks.Add(new PhotoBlockOrderReviewModel.PhotoBlockItem
                    {
                        Size = group.Size,
                        Quantity = group.Quantity,
                        Cost = photoBlockPriceViewModels.First(x => x.Size == group.Size).Price * group.Quantity,
                        ProductId = -1,
                        Name = group.Size
                    });
                }


                return photoBlockOrderReviewModel;
            }
        }

        public async Task<CouponResponseDto> ValidateCoupon(int orderId, string promoCode, Customer customer, IList<ProductPriceViewModel> photoBlockPriceViewModels)
        {
            // Get Order review (Get Price ect)
            var order = GetOrder();
            var photoBlockOrderReviewModel = await BuildPhotoBlocksOrderReviewModel(order, photoBlockPriceViewModels);

            // The price sent for validation is recomputed from the current blocks, not read from
            // the stored Price.
            var couponRequest = new CouponRequestDto2()
            {
                orderDetails = new OrderDetails()
                {
                    OrderDate = DateTime.Now,
                    Price = photoBlockOrderReviewModel.PhotoBlocks.Sum(x => x.Cost),
                    ProductCategory = ProductsCategory.PhotoBlock
                },
                couponRequestDto = new CouponRequestDto()
                {
                    Code = promoCode,
                    OrderItemDetails = null
                },
                customer = customer
            };

            // Posts with a null customer argument; the customer travels only inside the request
            // body.
            var couponModel = await apiClientBase.Post<CouponRequestDto2, CouponResponseDto>("couponvalidator2", couponRequest, null);
            // Caps the discount at the stored Price. With Price 30.00, a coupon worth 40.00 stores
            // 30.00 and one worth 5.00 stores 5.00. If Price is still null, the lifted comparison
            // is false and the coupon amount is stored in full.
            order.Discount = couponModel.Discount >= order.Price ? order.Price : couponModel.Discount;
            order.MiroLiaCouponId = couponModel.Coupon.CouponId;

            if (couponModel.FreeShipping)
            {
                // A zero postage is kept by GetPhotoBlockOrderReview, because it only fills in
                // postage when none is stored.
                order.Postage = 0;
            }
            SaveOrder(order);
            return couponModel;
        }

        public async Task SetOrderAsComplete(Customer customer, int fsOrderId, int orderId)
        {
            // Posts the status change in the query string, using fsOrderId and InProgress as its
            // integer value, with a null body. If this call throws, the local order is not marked
            // complete.
            await apiClientBase.Post<object, object>($"orderstatus?orderId={fsOrderId}&orderStatus={(int)OrderStatus.InProgress}", null, customer);

            var order = GetOrder();
            order.Complete = true;
            SaveOrder(order);
        }
    }
}
