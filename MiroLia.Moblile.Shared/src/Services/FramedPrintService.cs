/*
 * Manages framed-print orders kept in a local LiteDB database, building on the order handling
 * inherited from OrderService. Prints are added to a stored order, then priced for a review
 * screen, then sent to the server. The review step writes the order's postage and price, and
 * submission reads both with .Value, so review has to run before submit. Quantity changes and the
 * server order id are written back to the same "orders" collection.
 */
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.ViewModels;
using LiteDB;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MiroLia.Moblile.Shared.Services
{
    public class FramedPrintService : OrderService
    {
        public FramedPrintService(IApiClientBase apiClientBase, ISettings settings, ReferenceDataService referenceDataService) : base(apiClientBase, settings, referenceDataService)
        {
        }
        /// <summary>
        /// Loads the order by id, adds one new print with a fresh Guid and quantity 1, and blocks
        /// on SaveOrder until it finishes, so the caller gets the print only after the save is
        /// done.
        /// </summary>
        public FramedPrint AddFramedPrintOrder(int orderId, string size, decimal price, string filePath)
        {
            using (LiteDatabase db = new LiteDatabase(settings.LocalDatabasePath))
            {
                Order order = db.GetCollection<Order>("orders").FindById(orderId);

                FramedPrint framedPrint = new FramedPrint
                {
                    Id = Guid.NewGuid(),
                    Size = size,
                    Price = price,
                    Quantity = 1,
                    LocalFilePath=filePath
                };

                order.FramedPrints.Add(framedPrint);
                SaveOrder(order).Wait();
                return framedPrint;
            }
        }
        public FramedPrintOrderReviewModel GetFramedPrintOrderReview(int orderId)
        {
            // Postage used when the order has none yet; it is stored on the order as well as
            // shown.
            int defaultFramedPrintShippingCost = 7;
            Order order = GetOrder();
            var framedPrintOrderReviewModel = BuildFramedPrintOrderReviewModel(order);

            // Default postage is only set when no postage is stored yet, so a free-shipping
            // coupon's zero postage is kept.
            if(!order.Postage.HasValue)
            {
                order.Postage = defaultFramedPrintShippingCost;
                framedPrintOrderReviewModel.ShippingCost = defaultFramedPrintShippingCost;
            }
            else
            {
                framedPrintOrderReviewModel.ShippingCost = order.Postage.Value;
            }

            framedPrintOrderReviewModel.Discount = order.Discount;

            // For example, two size A prints of quantity 1 and one size B print of quantity 2
            // group to A×2 and B×2, giving 45.90 + 45.90 = 91.80.
            decimal totalCost = framedPrintOrderReviewModel.FramedPrints.Sum(x => x.Cost);

            if (order.Discount.HasValue)
            {
                // Continuing the example, a discount of 5 gives 86.80.
                totalCost -= order.Discount.Value;
            }

            // The displayed total includes postage (86.80 + 7 = 93.80), but order.Price below
            // keeps the figure without postage.
            framedPrintOrderReviewModel.Totalcost = totalCost + order.Postage.Value;

            order.Price = totalCost;

            SaveOrder(order);

            return framedPrintOrderReviewModel;
        }
        public async Task SubmitOrderToServer(int orderId,Customer customer,Address address)
        {
            try
            {
                // The order comes from GetOrder(), not from the orderId argument.
                Order order = GetOrder();

                OrderFramedPrintDto orderFramedPrintDto = new OrderFramedPrintDto
                {
                    ShipToName = address.Name,
                    CustomerId=customer.CustomerId,
                    ShipToAddressLine1 = address.AddressLine1,
                    ShipToAddressLine2 = address.AddressLine2,
                    ShipToTownCity = address.CityTown,
                    ShipToCounty = address.County,
                    ShipToPostCode = address.Postcode,
                    ShipToCountry = address.Country,
                    OrderPrice = order.Price.Value,
                    ShippingCost=order.Postage.Value,
                    Discount=order.Discount,
                    OrderStatus = OrderStatus.Pending,
                    ProductCategory=ProductCategory.FramedPrint,
                    SourceDevice=order.Device,
                    CouponId=order.MiroLiaCouponId
                };

                foreach (var fp in order.FramedPrints)
                {
                    orderFramedPrintDto.FramedPrintDtos.Add(new FramedPrintDto
                    {
                        PhotoId = fp.FsPhotoId.Value,
                        Quantity = fp.Quantity,
                        Size = fp.Size
                    });
                }
                // The server returns its own order id, which is kept on the local order.
                int fsOrderId = await apiClientBase.Post<OrderFramedPrintDto, int>("OrderFramedPrint", orderFramedPrintDto,customer);
                order.FsOrderId = fsOrderId;

                //update the local database to record the fsOrderId on the local order which is used in the track order screen
                using (LiteDatabase db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var collection = db.GetCollection<Order>("orders");
                    collection.Update(order);
                }
            }
            catch (Exception ex)
            {
                settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Groups prints by size and adds up their quantities, so several prints of the same size
        /// become one line. Each unit costs a flat 22.95 whatever its size, so a group of 3 costs
        /// 68.85. Name repeats the size, and ProductId is -1.
        /// </summary>
        private FramedPrintOrderReviewModel BuildFramedPrintOrderReviewModel(Order order)
        {
            FramedPrintOrderReviewModel reviewModel = new FramedPrintOrderReviewModel();

            //group on size
            var framedPrintsGroupedbySize = order.FramedPrints.GroupBy(x => x.Size).Select(y => new { Size = y.Key,Quantity=y.Sum(x=>x.Quantity)});

            using (LiteDatabase db = new LiteDatabase(settings.LocalDatabasePath))
            {
                foreach (var group in framedPrintsGroupedbySize)
                {
                    reviewModel.FramedPrints.Add(new FramedPrintOrderReviewModel.FramedPrintItem
                    {
                        Size = group.Size,
                        Quantity = group.Quantity,
                        Cost = 22.95m * group.Quantity,
                        ProductId = -1,
                        Name = group.Size
                    });
                }
            }
            return reviewModel;
        }

        /// <summary>
        /// Moves the quantity of the print with this Guid up or down by one, then writes the whole
        /// order back to the "orders" collection.
        /// </summary>
        public void IncrementQuantity(Guid id, int orderId, bool increase)
        {
            try
            {
                Order order = GetOrder();
                int incremental;

                if (increase)
                {
                    incremental = 1;
                }
                else
                {
                    incremental = -1;
                }

                // First throws when no print has this id; that error is then wrapped as an
                // ApplicationException.
                int currentQty = order.FramedPrints.First(x => x.Id == id).Quantity;
                int newQty = currentQty + incremental;

                var framedPrint = order.FramedPrints.First(x => x.Id == id);
                // A decrease stops at 1; the delete button removes a print.
                framedPrint.Quantity = Math.Max(1, newQty);

                using (LiteDatabase db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var collection = db.GetCollection<Order>("orders");
                    collection.Update(order);
                }
            }
            catch (Exception ex)
            {
                // Logs the failure under the method name, then rethrows it as an
                // ApplicationException carrying only the message.
                settings.Logger.Error("IncrementQuantity", ex);
                throw new ApplicationException(ex.Message);
            }
        }
    }
}
