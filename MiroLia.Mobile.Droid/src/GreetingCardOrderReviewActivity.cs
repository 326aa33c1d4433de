/*
 * Loads the saved greeting card order and its template's price options on a pool thread, applies
 * the picked option, then fills the option list, the cost rows and the total on the UI thread. The
 * first load, a tapped option and a validated promo code all go through LoadView, which re-reads
 * the order after changing it. Submit checks sign-in, then the address, and hands off to the login
 * or address screen when either is missing; OnActivityResult calls Submit again when that screen
 * answers with success. The order and prices fields are replaced on each load and read by the
 * click handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// The greeting card order: its price options (a tapped one becomes the order's quantity),
    /// cards, discount, shipping and total, and a promo code. Continue submits the order to the
    /// saved ship-to address (asked for first when there is none) and goes to payment.
    /// </summary>
    [Activity(Label = "Order Review", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GreetingCardOrderReviewActivity : BaseActivity
    {
        /// <summary>
        /// Login request code; together with AddressRequestCode it tells the two hand-offs apart in
        /// OnActivityResult.
        /// </summary>
        const int SignInRequestCode = 2000;
        const int AddressRequestCode = 2001;

        ListView priceListView;
        LinearLayout checkoutItemsContainer;
        TextView totalTextView;
        Button promoCodeButton;
        Button continueButton;

        /// <summary>
        /// Both fields are written on the pool thread and read on the UI thread. prices backs the
        /// list, so a tap at position p picks prices[p].
        /// </summary>
        Order order;
        IList<GreetingCardPrice> prices;

        protected override int LayoutResource => Resource.Layout.activity_greeting_card_order_review;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            priceListView = FindViewById<ListView>(Resource.Id.priceListView);
            checkoutItemsContainer = FindViewById<LinearLayout>(Resource.Id.checkoutItemsContainer);
            totalTextView = FindViewById<TextView>(Resource.Id.totalTextView);
            promoCodeButton = FindViewById<Button>(Resource.Id.promoCodeButton);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);

            // Uses the prices from the last completed load.
            priceListView.ItemClick += (sender, e) => LoadView(prices[e.Position]);
            promoCodeButton.Click += PromoCodeButton_Click;
            continueButton.Click += (sender, e) => Submit();

            // null lets LoadView keep an existing price or fall back to the first option.
            LoadView(null);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The login screen answers FirstUser once someone has signed in; the address screen Ok once saved.
            if ((requestCode == SignInRequestCode && resultCode == Result.FirstUser) || (requestCode == AddressRequestCode && resultCode == Result.Ok))
            {
                Submit();
            }
        }

        /// <summary>
        /// Puts the picked price option on the order (the first one while none is set), then
        /// rebuilds every row.
        /// </summary>
        private void LoadView(GreetingCardPrice picked)
        {
            var loading = ShowLoading();
            // Read on the UI thread before the work is queued, then captured by both the pool work
            // and the UI update.
            var countryCode = GetCountryCode();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var greetingCardService = App.Container.Resolve<GreetingCardService>();
                        var referenceDataService = App.Container.Resolve<ReferenceDataService>();

                        order = greetingCardService.GetGreetingCardOrder(orderId);
                        prices = await referenceDataService.GetGreetingCardPrices(order.GreeetingCard.TemplateId);

                        // A default is picked only when nothing was tapped and the order has no
                        // price yet. An empty price list gives null, so nothing is updated. A set
                        // price with no pick, as after a promo code, leaves the order as it is.
                        if (picked == null && !order.Price.HasValue)
                            picked = prices.FirstOrDefault();

                        if (picked != null)
                        {
                            greetingCardService.UpdateOrderPrice(orderId, picked);
                            // Re-read so the quantity, price and total shown below reflect the
                            // option just applied.
                            order = greetingCardService.GetGreetingCardOrder(orderId);
                        }
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);

                        // A new adapter on each load, so the tick moves to the newly applied
                        // quantity.
                        priceListView.Adapter = new GreetingCardPriceAdapter(this, prices, order.GreeetingCard.Quantity, countryCode);

                        // Old rows are removed first, so a reload replaces them instead of
                        // appending.
                        checkoutItemsContainer.RemoveAllViews();
                        // A missing price or postage shows as zero, and the discount row appears
                        // only when the order has a discount.
                        AddCostRow($"{order.GreeetingCard.Quantity} Cards with Envelopes", order.Price.GetValueOrDefault().ToCurrencyString(countryCode));
                        if (order.Discount != null)
                            AddCostRow("Discount", $"- {order.Discount.Value.ToCurrencyString(countryCode)}");
                        AddCostRow("Shipping", order.Postage.GetValueOrDefault().ToCurrencyString(countryCode));

                        totalTextView.Text = order.GetTotal().ToCurrencyString(countryCode);
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Opps!", ex.Message);
                    });
                }
            });
        }

        private void AddCostRow(string title, string value)
        {
            var view = LayoutInflater.Inflate(Resource.Layout.lv_cart_item, null);
            view.FindViewById<TextView>(Resource.Id.itemTextView).Text = title;
            view.FindViewById<TextView>(Resource.Id.itemValueTextView).Text = value;
            checkoutItemsContainer.AddView(view);
        }

        private void PromoCodeButton_Click(object sender, EventArgs e)
        {
            var promoCodeEditText = new EditText(this) { Hint = "Enter promo code here." };

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("Promo Code");
            // The text is read when VALIDATE is tapped; CANCEL only closes the dialog.
            builder.SetPositiveButton("VALIDATE", (s, args) => ValidatePromoCode(promoCodeEditText.Text));
            builder.SetNegativeButton("CANCEL", (s, args) => { });
            builder.SetView(promoCodeEditText);
            builder.Show();
        }

        private void ValidatePromoCode(string promoCode)
        {
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customer = App.Container.Resolve<CustomerService>().GetCustomer();
                        // Any exception here is shown under the Promo Code Error title, and the
                        // order view is not reloaded.
                        await App.Container.Resolve<GreetingCardService>().ValidateCoupon(orderId, promoCode, customer);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // Reloads with no pick, so the current price stays and the new discount
                        // and total appear.
                        LoadView(null);
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Promo Code Error", ex.Message);
                    });
                }
            });
        }

        /// <summary>
        /// Signs in first when nobody is, then takes a ship-to address when none is saved. A free
        /// order (coupon) is completed at once instead of paid.
        /// </summary>
        private void Submit()
        {
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    Type next;
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();
                        var customer = customerService.GetCustomer();
                        var address = customerService.GetAddress();

                        // Sign-in is checked before the address. A user with neither goes to login
                        // first; when login answers, Submit runs again and then asks for the
                        // address.
                        if (customer == null || address == null)
                        {
                            RunOnUiThread(() =>
                            {
                                HideLoading(loading);
                                if (customer == null)
                                {
                                    var loginIntent = new Intent(this, typeof(LoginActivity));
                                    loginIntent.PutExtra("orderId", orderId);
                                    StartActivityForResult(loginIntent, SignInRequestCode);
                                }
                                else
                                {
                                    var addressIntent = new Intent(this, typeof(AddAddressActivity));
                                    // returnResult asks the address screen to come back with a
                                    // result; its Ok restarts Submit through OnActivityResult.
                                    addressIntent.PutExtra("returnResult", true);
                                    StartActivityForResult(addressIntent, AddressRequestCode);
                                }
                            });
                            return;
                        }

                        var greetingCardService = App.Container.Resolve<GreetingCardService>();
                        // The order is sent with the customer and address, then re-read for its
                        // total and FsOrderId.
                        await greetingCardService.SubmitOrderToServer(orderId, customer, address);
                        order = greetingCardService.GetGreetingCardOrder(orderId);

                        next = typeof(PaymentActivity);
                        // For example, a coupon covering the whole order gives a total of 0: the
                        // order is marked complete here and next becomes the confirmation screen.
                        if (order.GetTotal() == 0)
                        {
                            await App.Container.Resolve<OrderService>().SetOrderAsComplete(customer, order.FsOrderId.Value, orderId);
                            next = typeof(PaymentConfirmedActivity);
                        }
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // next was chosen inside the scope; both possible targets receive the same
                        // orderId extra.
                        var intent = new Intent(this, next);
                        intent.PutExtra("orderId", orderId);
                        StartActivityForResult(intent, 0);
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Opps!", ex.Message);
                    });
                }
            });
        }
    }

    /// <summary>
    /// One row per price option; the order's current quantity is ticked.
    /// </summary>
    public class GreetingCardPriceAdapter : BaseAdapter
    {
        Activity context;
        IList<GreetingCardPrice> prices;
        /// <summary>
        /// Rows compare each option's Quantity with this value, so two options with the same
        /// quantity would both be ticked.
        /// </summary>
        int selectedQuantity;
        string countryCode;

        public GreetingCardPriceAdapter(Activity context, IList<GreetingCardPrice> prices, int selectedQuantity, string countryCode)
        {
            this.context = context;
            this.prices = prices;
            this.selectedQuantity = selectedQuantity;
            this.countryCode = countryCode;
        }

        public override int Count => prices.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the position as a Java object; the click handler indexes prices by position
            // instead.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var price = prices[position];
            // A new row is inflated on each call.
            convertView = context.LayoutInflater.Inflate(Resource.Layout.greeting_card_price_layout, null);
            // For example, with selectedQuantity 25, the option of 25 reads "✓ 25 Cards with
            // Envelopes" and an option of 50 reads "50 Cards with Envelopes".
            convertView.FindViewById<TextView>(Resource.Id.titleTextView).Text = (price.Quantity == selectedQuantity ? "✓ " : "") + price.Quantity + " Cards with Envelopes";
            convertView.FindViewById<TextView>(Resource.Id.priceTextView).Text = price.Price.ToCurrencyString(countryCode);
            return convertView;
        }
    }
}
