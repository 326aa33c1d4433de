/*
 * Drives a greeting-card order from creation to submission, keeping each Order in a local LiteDB
 * "orders" collection and calling the server through IApiClientBase. SaveInitalGreetingCard
 * creates the order, which is then given baby or wedding details. The Assign methods validate
 * those details and map them onto the text fields of a template page view model. SaveGreetingCard
 * posts that model and stores the returned card id, while UpdateOrderPrice and ValidateCoupon set
 * price, postage and discount. SubmitOrderToServer needs all of those values to send the order.
 * Every method opens and disposes its own database on settings.LocalDatabasePath, so no connection
 * is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;
using LiteDB;
using MiroLia.Moblile.Shared.Enums;

namespace MiroLia.Moblile.Shared.Services
{
    public class GreetingCardService
    {
		readonly IApiClientBase apiClientBase;
		/// <summary>
		/// Supplies the local database path for every LiteDB open and the logger used when
		/// submitting an order fails.
		/// </summary>
		readonly ISettings settings;

		public GreetingCardService(IApiClientBase apiClientBase, ISettings settings)
		{
			this.apiClientBase = apiClientBase;
			this.settings = settings;
		}

        public async Task<int> UploadPhoto(byte[] bytes, Customer customer)
        {
            // The server is called on picture/{CustomerId} and answers with the new photo's id as
            // text; int.Parse throws FormatException if that text is not a whole number.
            var photoId = await apiClientBase.UploadPhoto(string.Format("picture/{0}", customer.CustomerId), bytes, customer);
            return int.Parse(photoId);
            
        }

        public void AssignBabyDetailsToCard(TemplatePage templatePage, GreetingCardPageViewModel model, int orderId)
        {
			// Works on the card's own order, read through GetGreetingCardOrder.
			var babyDetails = this.GetGreetingCardOrder(orderId).GreeetingCard.BabyDetails;


            // The details are null until AddBabyDetails has stored them for this order.
            if (babyDetails == null)
            {
                throw new ApplicationException("Baby Details is null");
            }


            // Messages are collected so every missing field is reported in one exception;
            // appending to a null string in C# treats it as empty, so any of the four checks can
            // be the first to add text.
            string error = null;
			if (string.IsNullOrEmpty(babyDetails.BabyName)) {
				error = "Your baby's name is required\n";
			}
			if (!babyDetails.BabyBirthDate.HasValue) {
				error += "Your baby's birth date is required\n";
			}
			if (!babyDetails.BabyBirthTime.HasValue) {
				error += "Your baby's birth time is required\n";
			}
			if (string.IsNullOrEmpty(babyDetails.BabyWeight)) {
				error += "Your baby's weight is required";
			}

			if (!string.IsNullOrEmpty(error))
			{
				throw new ApplicationException(error);
			}

			// Each template text gets exactly one entry in the model, in template order; codes
			// other than the four baby codes still get an entry, with no Text set.
			foreach (var templatePageText in templatePage.TemplatePageTexts)
			{
				var pageText = new GreetingCardPageTextViewModel
				{
					TemplatePageTextId = templatePageText.TemplatePageTextId
				};
				if (templatePageText.TemplatePageTextCode == "BabyName")
				{
					pageText.Text = babyDetails.BabyNameDisplay;
				}
				else if (templatePageText.TemplatePageTextCode == "BabyBirthDate")
				{
					pageText.Text = babyDetails.BabyBirthDateDisplay;
				}
				else if (templatePageText.TemplatePageTextCode == "BabyBirthTime")
				{
					pageText.Text = babyDetails.BabyBirthTimeDisplay;
				}
				else if (templatePageText.TemplatePageTextCode == "BabyWeight")
				{
					pageText.Text = babyDetails.BabyWeightDisplay;
				}

				model.GreetingCardPageTexts.Add(pageText);
			}
        }

		/// <summary>
		/// Validates before touching the database, so incomplete details are never stored; the
		/// order and its card must already exist under orderId.
		/// </summary>
		public void AddWeddingDetails(WeddingDetails weddingDetails, int orderId)
        {
			string error = null;
			if (string.IsNullOrEmpty(weddingDetails.HerName))
			{
				error = "1st partner's name is required\n";
			}
			if (string.IsNullOrEmpty(weddingDetails.HisName))
			{
				error += "2nd partner's name is required\n";
			}
			if (!weddingDetails.DateMarried.HasValue)
			{
				error += "Marriage date is required\n";
			}

			if (!string.IsNullOrEmpty(error))
			{
				throw new ApplicationException(error);
			}

			// Reads, changes and writes back the whole order within one open database.
			using (var database = new LiteDatabase(settings.LocalDatabasePath))
			{
				var orders = database.GetCollection<Order>("orders");
				var order = orders.FindById(orderId);
				order.GreeetingCard.WeddingDetails = weddingDetails;
				orders.Update(order);
			}
        }

		public void AssignWeddingDetailsToCard(TemplatePage templatePage, GreetingCardPageViewModel model, int orderId)
        {
			// The same checks as AddWeddingDetails run again because the details are read back
			// from storage here.
			var weddingDetails = this.GetGreetingCardOrder(orderId).GreeetingCard.WeddingDetails;

            if (weddingDetails == null)
            {
                throw new ApplicationException("Wedding Details is null");
            }

            string error = null;
			if (string.IsNullOrEmpty(weddingDetails.HerName))
			{
				error = "1st partner's name is required\n";
			}
			if (string.IsNullOrEmpty(weddingDetails.HisName))
			{
				error += "2nd partner's name is required\n";
			}
			if (!weddingDetails.DateMarried.HasValue)
			{
				error += "Marriage date is required\n";
			}

			if (!string.IsNullOrEmpty(error))
			{
				throw new ApplicationException(error);
			}

			// A template uses either one combined names field or separate ones; when the combined
			// code is present, WeddingNameHer and WeddingNameHis fields get no text. Example:
			// HerName Ann and HisName Tom give "Ann & Tom".
			var isNames = templatePage.TemplatePageTexts.Any(x => x.TemplatePageTextCode == "WeddingNameHerANdHis");


			foreach (var templatePageText in templatePage.TemplatePageTexts)
			{
				var pageText = new GreetingCardPageTextViewModel
				{
					TemplatePageTextId = templatePageText.TemplatePageTextId
				};
				if (isNames && templatePageText.TemplatePageTextCode == "WeddingNameHerANdHis")
				{
					pageText.Text = weddingDetails.HerName + " & " + weddingDetails.HisName;
				}
				else if (!isNames && templatePageText.TemplatePageTextCode == "WeddingNameHer")
				{
					pageText.Text = weddingDetails.HerName;
				}
				else if (!isNames && templatePageText.TemplatePageTextCode == "WeddingNameHis")
				{
					pageText.Text = weddingDetails.HisName;
				}
				else if (templatePageText.TemplatePageTextCode == "WeddingDate")
				{
					pageText.Text = weddingDetails.DateMarriedDisplay;
				}
				else if (templatePageText.TemplatePageTextCode == "StaticText")
				{
					// Static text fields take the template's own placeholder as their text.
					pageText.Text = templatePageText.PlaceholderText;
				}


				// Fields whose code matched none of the cases are still added, with no text.
				model.GreetingCardPageTexts.Add(pageText);
			}
        }

		/// <summary>
		/// Creates the order as Pending with only device, country code and template id; details,
		/// price and server ids are filled in by later calls.
		/// </summary>
		public Order SaveInitalGreetingCard(string device, string countryCode, int templateId)
		{
			using (var database = new LiteDatabase(settings.LocalDatabasePath))
			{
				var orders = database.GetCollection<Order>("orders");
				var newOrder = new Order
				{
					OrderStatus = OrderStatus.Pending.ToString(),
					Device = device,
					CountryCode = countryCode,
					GreeetingCard = new GreeetingCard
					{
						TemplateId = templateId
					}
				};
				orders.Insert(newOrder);
				return newOrder;
			}
		}

        public Order GetGreetingCardOrder(int orderId)
        {
			using (var database = new LiteDatabase(settings.LocalDatabasePath))
			{
				var orders = database.GetCollection<Order>("orders");
				// Returns null when no order with this id is stored.
				return orders.FindById(orderId);
			}
        }

		public async Task<Order> SaveGreetingCard(GreetingCardPageViewModel greetingCardViewModel, Customer customer, int orderId)
        {			
			// The server is called first and only its returned card id is kept locally, as
			// FsGreetingCardId, which SubmitOrderToServer later requires; if the post throws, the
			// local order is left unchanged.
			var fsGreetingCardId = await apiClientBase.Post<GreetingCardPageViewModel, int>("greetingcardpage/", greetingCardViewModel, customer);


			using (var database = new LiteDatabase(settings.LocalDatabasePath))
			{
				var orders = database.GetCollection<Order>("orders");
				var order = orders.FindById(orderId);
				order.GreeetingCard.FsGreetingCardId = fsGreetingCardId;
				orders.Update(order);
				return order;
			}           

        }

		public async Task<Template> GetTemplate(int templateId, Customer customer)
		{
			// Templates and pages are fetched from the server on every call; nothing is cached
			// locally.
			return await apiClientBase.Get<Template>("template/" + templateId.ToString(), customer);
		}

		public async Task<TemplatePage> GetTemplatePage(int templatePageId, Customer customer)
		{
			return await apiClientBase.Get<TemplatePage>("templatepage/" + templatePageId.ToString(), customer);
		}

        public void AddBabyDetails(BabyDetails babyDetails, int orderId)
        {
            string error = null;
            if (string.IsNullOrEmpty(babyDetails.BabyName))
            {
                error += "Your baby's name is required\n";
            }
            if (!babyDetails.BabyBirthDate.HasValue) {
				error += "Your baby's birth date is required\n";
			}
			if (!babyDetails.BabyBirthTime.HasValue) {
				error += "Your baby's birth time is required\n";
			}
			if (string.IsNullOrEmpty(babyDetails.BabyWeight)) {
				error += "Your baby's weight is required";
			}
			// Any missing field leaves error non-null, since every message is non-empty, so this
			// check matches the IsNullOrEmpty test used elsewhere.
			if (error != null) {
				throw new ApplicationException(error);
			}

			using (var database = new LiteDatabase(settings.LocalDatabasePath))
			{
				var orders = database.GetCollection<Order>("orders");
				var order = orders.FindById(orderId);
				order.GreeetingCard.BabyDetails = babyDetails;
				orders.Update(order);
			}
        }

        public bool HasBabyDetails(int orderId)
        {
            
            // Needs the order to exist; it only tests whether baby details were stored.
            if (this.GetGreetingCardOrder(orderId).GreeetingCard.BabyDetails == null)
            {
                return false;
            }

            return true;
        }


        public bool HasWeddingDetails(int orderId)
        {
            
            // Needs the order to exist; it only tests whether wedding details were stored.
            if (this.GetGreetingCardOrder(orderId).GreeetingCard.WeddingDetails == null)
            {
                return false;
            }

            return true;
        }

        public void UpdateOrderPrice(int orderId, GreetingCardPrice greetingCardPrice)
        {
            Order order = this.GetGreetingCardOrder(orderId);
            order.Price = greetingCardPrice.Price;
            order.GreeetingCard.Quantity = greetingCardPrice.Quantity;
            order.Postage = greetingCardPrice.Shipping;
            // Any earlier coupon discount is cleared, so ValidateCoupon has to run again against
            // the new price.
            order.Discount = null;

            // GetGreetingCardOrder has already closed its database, so a second one is opened for
            // the update.
            using (var database = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orders = database.GetCollection<Order>("orders");
                orders.Update(order);
            }
        }

        /// <summary>
        /// Needs a price already set by UpdateOrderPrice, because order.Price.Value throws when the
        /// price is empty.
        /// </summary>
        public async Task<CouponResponseDto> ValidateCoupon(int orderId, string promoCode, Customer customer)
        {
            var order = this.GetGreetingCardOrder(orderId);

            var couponRequestDto = new CouponRequestDto2
            {
                orderDetails =
                new MiroLia.Moblile.Shared.Dtos.OrderDetails
                {
                    OrderDate = DateTime.Now,
                    Price = order.Price.Value,
                    ProductCategory = MiroLia.Moblile.Shared.Dtos.ProductsCategory.GreetingCard
                },
                couponRequestDto = new CouponRequestDto { Code = promoCode, OrderItemDetails = new List<OrderItemDetail>() },
                customer = customer
            };

            // Validate Coupon
            var response = await apiClientBase.Post<CouponRequestDto2, CouponResponseDto>("couponvalidator2", couponRequestDto, null);

            //update coupon
            if (response.Discount >= order.Price.GetValueOrDefault() && order.Price != null)
            {
                // The discount is capped at the price: with Price 4.50 and a returned Discount of
                // 6, the stored Discount is 4.50, while a returned Discount of 1 is stored as 1.
                order.Discount = order.Price;
            }
            else
            {
                order.Discount = response.Discount;
            }
            // The coupon id is kept so SubmitOrderToServer sends it as CouponId.
            order.MiroLiaCouponId = response.Coupon.CouponId;
            if (response.FreeShipping)
            {
                // Free shipping overrides the postage set by UpdateOrderPrice.
                order.Postage = 0;
            }

            using (var database = new LiteDatabase(settings.LocalDatabasePath))
            {
                var orders = database.GetCollection<Order>("orders");
                orders.Update(order);
            }

            return response;
        }

        public async Task SubmitOrderToServer(int orderId, Customer customer, Address address)
        {

            // Price, Postage and FsGreetingCardId must all have values, or .Value throws; any
            // failure, including the server call, is logged and rethrown as an
            // ApplicationException that carries only the original message.
            try
            {

                var order = this.GetGreetingCardOrder(orderId);

                var greetingCardOrderDto = new GreetingCardOrderDto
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
                    ProductCategory = Entities.ProductCategory.GreetingCard,
                    SourceDevice = order.Device,
                    CouponId = order.MiroLiaCouponId
                };
                // FsGreetingCardId is set by SaveGreetingCard, so that call must come before this
                // one.
                greetingCardOrderDto.GreetingCardId = order.GreeetingCard.FsGreetingCardId.Value;
                greetingCardOrderDto.Quantity = order.GreeetingCard.Quantity;

                var fsOrderId = await apiClientBase.Post<GreetingCardOrderDto, int>("GreetingCardOrder", greetingCardOrderDto, customer);



                // The server's order id is stored locally only after the post succeeds.
                order.FsOrderId = fsOrderId;

                using (var database = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var orders = database.GetCollection<Order>("orders");
                    orders.Update(order);
                }
            }
            catch (Exception ex)
            {
                settings.Logger.Error("SubmitOrderToServer", ex);
                throw new ApplicationException(ex.Message);
            }

        }

        /// <summary>
        /// Writes the stream to a new GUID-named .jpg in the user's documents folder and returns
        /// that file's full path.
        /// </summary>
        public async Task<string> SaveCroppedPhoto(System.IO.Stream stream)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            path = path + "/" + System.Guid.NewGuid().ToString() + ".jpg";

            // CreateNew throws if a file with that name already exists.
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.CreateNew))
            {
                // Rewinding first writes the whole stream even if it was read before; setting
                // Position needs a seekable stream.
                stream.Position = 0;
                await stream.CopyToAsync(fs);
            }

            return path;
        }
    }
}
