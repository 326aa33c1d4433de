/*
 * Collects card details, checks that every field is filled, then works on a pool thread. There it
 * loads the order and customer, asks OrderService to create a payment intent for the order total,
 * and confirms that intent with Stripe using the entered card. If confirmation asks for a
 * redirect, PaymentAuthenticationActivity opens with the redirect URL and orderId. With no next
 * action, the order is marked complete and PaymentConfirmedActivity opens. When this screen is
 * started with failedAuthentication set, an error shows on create. The order, total, currency and
 * customer fields are filled by the click handler, and CreateToken reads the currency from them.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Autofac;
using Stripe;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Dtos;
using System.Threading.Tasks;
using MiroLia.Moblile.Shared.Helpers;
using Android.Content.PM;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Customer = MiroLia.Moblile.Shared.Entities.Customer;
using Order = MiroLia.Moblile.Shared.Entities.Order;

namespace MiroLia.Mobile.Droid.Activities
{
	[Activity(Label = "Payment", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PaymentActivity : BaseActivity
	{
		private EditText cardNumberField;
		private EditText expMonthField;
		private EditText expYearField;
		private EditText cvvField;
		private Button payNowButton;

		/// <summary>
		/// Set by each payment attempt on the pool thread; null before the first Pay Now tap.
		/// </summary>
		private Order order;
		private decimal total;
		private string currencyCode;
		private Customer customer;
        /// <summary>
        /// Read from the intent extra; true makes OnCreate show an authentication error before
        /// anything else is entered.
        /// </summary>
        private bool failedAuthentication;

        protected override int LayoutResource => Resource.Layout.activity_payment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.failedAuthentication = this.Intent.GetBooleanExtra("failedAuthentication", false);

            this.cardNumberField = FindViewById<EditText>(Resource.Id.cardNumberField);
			this.expMonthField = FindViewById<EditText>(Resource.Id.expMonthField);
			this.expYearField = FindViewById<EditText>(Resource.Id.expYearField);
			this.cvvField = FindViewById<EditText>(Resource.Id.cvvField);
			this.payNowButton = FindViewById<Button>(Resource.Id.payNowButton);
			this.payNowButton.Click += PayNowButton_Click;

            if (this.failedAuthentication)
            {
                ShowError("Authentication Failed", "Please check you have the correct details and try again");
            }
        }

		private void PayNowButton_Click(object sender, System.EventArgs e)
		{
			// Disabled first so a second tap cannot start a parallel charge. The validation
			// failure path and the catch path enable it again.
			payNowButton.Enabled = false;

			string cardNumber = cardNumberField.Text;
			string expiryMonth = expMonthField.Text;
			string expiryYear = expYearField.Text;
			string cvc = cvvField.Text;

			// Validate
			string error = null;
			if (string.IsNullOrWhiteSpace(cardNumber))
			{
				error += "Card Number Required\n";
			}

			if (string.IsNullOrWhiteSpace(expiryMonth))
			{
				error += "Expiry Month Required\n";
			}

			if (string.IsNullOrWhiteSpace(expiryYear))
			{
				error += "Expiry Year Required\n";
			}

			if (string.IsNullOrWhiteSpace(cvc))
			{
				error += "CVC Number Required\n";
			}

			if (error != null)
			{
				ShowError("Missing Info", error);
                payNowButton.Enabled = true;
                return;
			}

			AndroidX.AppCompat.App.AlertDialog loading = ShowLoading();
			
			// The async lambda runs as a fire-and-forget callback, so the try below is what
			// reports failures to the user.
			ThreadPool.QueueUserWorkItem(async state =>
			{

				using (var scope = App.Container.BeginLifetimeScope())
				{
					try
					{
						var orderService = App.Container.Resolve<OrderService>();
						// The order handed on as orderId (a greeting card has its own) is paid; with none, the cart's order.
						order = orderId == -1 ? orderService.GetOrder() : App.Container.Resolve<GreetingCardService>().GetGreetingCardOrder(orderId);
						// The total and currency come from whichever order was chosen above and
						// feed the charge request.
						total = order.GetTotal();
						currencyCode = order.GetCurrencyCode();

						var customerService = App.Container.Resolve<CustomerService>();
						customer = customerService.GetCustomer();

                        // Intent creation gets the amount, currency, a description built from
                        // order and customer, and the customer's email. The response carries the
                        // intent id and client secret that confirmation needs.
                        ChargeRequest chargeRequest = new ChargeRequest
                        {
                            Amount = total,
                            CurrencyCode = currencyCode,
                            Description = this.order.GetOrderDescription(this.customer),
                            EmailAddress = this.customer.EmailAdddress
                        };

                        StripePaymentIntentResponse piResonse = await orderService.SubmitPaymentIntent(chargeRequest, customer);

                        // Confirm stripe pament intent
                        var stripeClient = new StripeClient("pk_live_YOUR_PUBLISHABLE_KEY");

                        // int.Parse throws on non-numeric month or year text; the catch turns that
                        // into a Payment Error dialog and enables Pay Now again.
                        var paymentMethodOptions = new PaymentMethodCardCreateOptions
                        {
                            Number = cardNumber,
                            ExpMonth = int.Parse(expiryMonth),
                            ExpYear = int.Parse(expiryYear),
                            Cvc = cvc,
                        };

                        var paymentIntentService = new PaymentIntentService(stripeClient);
                        // Confirms the intent from the app with the card data. ReturnUrl is where
                        // Stripe sends the browser after a redirect-based authentication.
                        var payResult = await paymentIntentService.ConfirmAsync(piResonse.IntentId, new PaymentIntentConfirmOptions
                        {
                            ClientSecret = piResonse.ClientSecret,
                            PaymentMethodData = new PaymentIntentPaymentMethodDataOptions
                            {
                                Type = "card",
                                Card = paymentMethodOptions,
                                BillingDetails = new BillingDetailsOptions
                                {
                                    Name = this.customer.Name
                                }
                            },
                            ReturnUrl = $"{App.MiroLiaApiEndpoint}/result-payment"
                        });

                        // Only the redirect_to_url type is acted on; for any other next-action
                        // type, no screen is started.
                        if (payResult.NextAction != null)
                        {
                            if (payResult.NextAction.Type == "redirect_to_url")
                            {
                                this.RunOnUiThread(() =>
                                {
                                    HideLoading(loading);

                                    Intent intent = new Intent(this, typeof(PaymentAuthenticationActivity));
                                    intent.PutExtra("redirectToUrl", payResult.NextAction.RedirectToUrl.Url);
                                    intent.PutExtra("orderId", orderId);
                                    StartActivityForResult(intent, 0);
                                });
                            }
                        }
                        else
                        {
                            // Mark the order as paid
                            await orderService.SetOrderAsComplete(this.customer, (int)this.order.FsOrderId, this.order.Id);

                            this.RunOnUiThread(() =>
                            {
                                HideLoading(loading);

                                Intent intent = new Intent(this, typeof(PaymentConfirmedActivity));
                                StartActivityForResult(intent, 0);
                            });
                        }
                    }
                    catch (System.Exception ex)
                    {
                        this.RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            ShowError("Payment Error", ex.Message);
                            payNowButton.Enabled = true;
                        });
                    }
                    finally
                    {
                        // Runs on every path, including after a redirect or success, so the dialog
                        // is hidden a second time; only the catch enables the button again, so a
                        // paid or pending order cannot be charged twice.
                        this.RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                        });
                    }
				}
			});
        }

        /// <summary>
        /// Creates a Stripe card token with the given key and returns its id. It sets the global
        /// StripeConfiguration.ApiKey as a side effect. The currency is the one loaded by the last
        /// Pay Now attempt, so it is null before any attempt. long.Parse throws on non-numeric
        /// expiry text.
        /// </summary>
        public async Task<string> CreateToken(string cardNumber, string cardExpMonth, string cardExpYear, string cardCVC, string stripeApiKey)
		{
			StripeConfiguration.ApiKey = stripeApiKey;

			var options = new TokenCreateOptions
			{
				Card = new CreditCardOptions
				{
					Number = cardNumber,
					ExpYear = long.Parse(cardExpYear),
					ExpMonth = long.Parse(cardExpMonth),
					Cvc = cardCVC,
					Currency = this.currencyCode
				}
			};

			var service = new TokenService();
			Token stripeToken = await service.CreateAsync(options);
			return stripeToken.Id;
		}
	}
}
