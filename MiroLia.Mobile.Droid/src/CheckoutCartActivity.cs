/*
 * Builds the checkout screen: it lists the cart items, shows product, delivery, discount and total
 * costs, lets the user apply or remove a promo code, and sends them on to payment or straight to
 * confirmation. Each action shows a loading indicator, runs its service calls on a thread-pool
 * worker inside an Autofac lifetime scope, then goes back to the UI thread with RunOnUiThread to
 * update views or show an error. OnCreate binds every view before LoadList and SetOrderCosts are
 * queued, because their UI callbacks write to those fields. SetOrderCosts is called again after a
 * promo code is validated or removed, so the costs and the choice between the promo-code and
 * discount rows always follow the latest view model.
 */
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
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Check Out", Theme = "@style/MasterDetailTheme", ScreenOrientation =  ScreenOrientation.Portrait)]
    public class CheckoutCartActivity : BaseActivity
    {
        /// <summary>
        /// Written by LoadList on a worker thread and read only inside its RunOnUiThread callback,
        /// after the assignment has finished.
        /// </summary>
        private IList<CartItem> cartItems;
        private ListView listView;
        private CartCheckoutAdapter cartCheckoutAdapter;
        private Button payNowButton;
        private Button promoCodeButton;

        private TextView productCostsTextView;
        private TextView deliveryCostsTextView;
        private TextView discountTextView;
        private TextView totalTextView;
        private Button removeDiscountButton;
        private LinearLayout promoCodeLayout;
        private LinearLayout discountLayout;

        /// <summary>
        /// Holds the last view model fetched by SetOrderCosts; each refresh overwrites it before
        /// the UI callback reads it.
        /// </summary>
        private CartCheckoutViewModel cartCheckoutViewModel;
        /// <summary>
        /// Replaced each time the promo dialog opens; ValidateButton_Click reads the text of the
        /// most recent one.
        /// </summary>
        private EditText promoCodeEditText;

        protected override int LayoutResource => Resource.Layout.activity_cart_checkout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            listView = FindViewById<ListView>(Resource.Id.checkoutListView);
            payNowButton = FindViewById<Button>(Resource.Id.payNowButton);
            promoCodeButton = FindViewById<Button>(Resource.Id.promoCodeButton);
            productCostsTextView = FindViewById<TextView>(Resource.Id.productCostsText);
            deliveryCostsTextView = FindViewById<TextView>(Resource.Id.deliveryCostsText);
            discountTextView = FindViewById<TextView>(Resource.Id.discountText);
            totalTextView = FindViewById<TextView>(Resource.Id.totalText);
            promoCodeLayout = FindViewById<LinearLayout>(Resource.Id.promoCodeLayout);
            discountLayout = FindViewById<LinearLayout>(Resource.Id.discountLayout);
            removeDiscountButton = FindViewById<Button>(Resource.Id.removeDiscountButton);

            // The two loads run at the same time on separate workers, each with its own loading
            // indicator, so the list and the cost panel can fill in either order.
            LoadList();
            SetOrderCosts();
            promoCodeButton.Click += PromoCodeButton_Click;
            removeDiscountButton.Click += RemoveDiscountButton_Click;
            payNowButton.Click += PayNowButton_Click;
        }

        private void PayNowButton_Click(object sender, System.EventArgs e)
        {
            // The same indicator handle is passed to both the success and error callbacks, so it
            // is hidden whichever way the work ends.
            var loading = ShowLoading();

                ThreadPool.QueueUserWorkItem(
                    async state =>
                    {
                        try
                        {
                            // Declared outside the scope so the UI callback below can still read
                            // the order after the scope is disposed.
                            Order order = null;

                            using (var scope = App.Container.BeginLifetimeScope())
                            {
                                var orderService = App.Container.Resolve<OrderService>();
                                var customerService = App.Container.Resolve<CustomerService>();
                                var customer = customerService.GetCustomer();
                                order = orderService.GetOrder();

                                // The cost update is awaited before the total is checked.
                                await orderService.UpdateOrderCosts(customer);
                                // A zero total counts as fully paid only when a coupon is
                                // attached: for example, a coupon covering the whole amount gives
                                // 0M and a coupon id, so the order is completed here with no
                                // payment step, while a zero total with no coupon still goes to
                                // PaymentActivity.
                                if(order.GetTotal() == 0M)
                                { 
                                    if(order.MiroLiaCouponId.HasValue)
                                    { 
                                        // Reading FsOrderId.Value throws if it has no value; that
                                        // exception lands in the catch below and is shown as an
                                        // error.
                                        await orderService.SetOrderAsComplete(customer, order.FsOrderId.Value, order.Id);
                                    }
                                }
                            }

                            RunOnUiThread(() =>
                            {
                                HideLoading(loading);
                                // Repeats the condition checked on the worker, so the confirmation
                                // screen opens only in the case where the order was marked
                                // complete above.
                                if (order.GetTotal() == 0M)
                                {
                                    if (order.MiroLiaCouponId.HasValue)
                                    {
                                        var paymentConfirmedIntent = new Intent(this, typeof(PaymentConfirmedActivity));
                                        StartActivityForResult(paymentConfirmedIntent, 0);
                                        // Returning here keeps PaymentActivity from being launched
                                        // as well.
                                        return;
                                    }
                                }

                                var intent = new Intent(this, typeof(PaymentActivity));
                                StartActivityForResult(intent, 0);
                            });
                        }
                        catch (System.Exception ex)
                        {
                            // Any failure, from the services or from the order lookup, hides the
                            // indicator and shows the exception message.
                            RunOnUiThread(() =>
                            {
                                HideLoading(loading);
                                ShowError("Oops!", ex.Message);
                            });
                        }
                    });
        }

        /// <summary>
        /// No indicator is shown here; the SetOrderCosts call after removal shows its own while it
        /// refetches. If the refreshed view model has no discount, the promo code row becomes
        /// visible again.
        /// </summary>
        private void RemoveDiscountButton_Click(object sender, System.EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var orderService = App.Container.Resolve<OrderService>();
                        await orderService.RemoveDiscount();
                    }

                    RunOnUiThread(() =>
                    {
                        SetOrderCosts();
                    });
                }
                catch (System.Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        ShowError("Promo Code Error", ex.Message);
                    });
                }

            }
            );
        }

        private void PromoCodeButton_Click(object sender, System.EventArgs e)
        {
            // A fresh input is built for every dialog so the VALIDATE handler reads the text typed
            // into this dialog.
            promoCodeEditText = new EditText(this) { Hint = "Enter promo code here."};
            // The 20-pixel side margins keep the input from touching the dialog edges.
            var lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            lp.RightMargin = 20;
            lp.LeftMargin = 20;
            promoCodeEditText.LayoutParameters = lp;

            var builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle("Promo Code");
            builder.SetPositiveButton("VALIDATE", ValidateButton_Click);
            builder.SetNegativeButton("CANCEL", CancelButton_Click);
            builder.SetView(promoCodeEditText);
            builder.Show();
        }

        /// <summary>
        /// Nothing to do; the dialog closes by itself when a button is pressed.
        /// </summary>
        private void CancelButton_Click(object sender, DialogClickEventArgs e)
        {
        }

        void ValidateButton_Click(object sender, DialogClickEventArgs e)
        {
            // The text is read here on the UI thread, before the work moves to a worker thread.
            var promoCode = promoCodeEditText.Text;
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async (object ev) =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerSercice = App.Container.Resolve<CustomerService>();
                        var customer = customerSercice.GetCustomer();
                        var orderService = App.Container.Resolve<OrderService>();
                        // If the coupon is rejected, the exception message becomes the text of the
                        // "Promo Code Error" dialog.
                        await orderService.ValidateCoupon(orderId, promoCode, customer);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // Refetches the costs, which shows the discount row and hides promo entry
                        // once a discount is present.
                        SetOrderCosts();
                    });
                }
                catch (System.Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Promo Code Error", ex.Message);
                    });
                }
            });
        }

        private void LoadList()
        {
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(
                state =>
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var orderService = App.Container.Resolve<OrderService>();
                        cartItems = orderService.GetCartItems();
                    }

                    RunOnUiThread(() =>
                    {
                        // An empty cart makes Pay Now unclickable; for example, zero items gives
                        // Clickable false, and any item makes it clickable again.
                        if (!cartItems.Any())
                            payNowButton.Clickable = false;
                        else
                            payNowButton.Clickable = true;
                        HideLoading(loading);
                        // The adapter gets the country code so each row's prices are formatted in
                        // the same currency as the totals.
                        cartCheckoutAdapter = new CartCheckoutAdapter(this, cartItems, GetCountryCode());
                        listView.Adapter = cartCheckoutAdapter;
                    });
                }
             );
        }

        private void SetOrderCosts()
        {
            var loading = ShowLoading();

            // Placeholders replace the old amounts at once, so stale figures are not shown while
            // the new view model loads.
            productCostsTextView.Text = "-";
            deliveryCostsTextView.Text = "-";
            totalTextView.Text = "-";
            discountTextView.Text = "-";

            ThreadPool.QueueUserWorkItem(
                async state =>
                {
                    try
                    {
                        using (var scope = App.Container.BeginLifetimeScope())
                        {
                            var orderService = App.Container.Resolve<OrderService>();
                            cartCheckoutViewModel = await orderService.GetCartCheckoutViewModel();
                        }

                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);

                            var countryCode = GetCountryCode();

                            productCostsTextView.Text = cartCheckoutViewModel.ProductCosts.ToCurrencyString(countryCode);
                            deliveryCostsTextView.Text = cartCheckoutViewModel.DeliveryCosts.ToCurrencyString(countryCode);
                            totalTextView.Text = cartCheckoutViewModel.TotalCosts.ToCurrencyString(countryCode);

                            // A discount is shown negated, for example DiscountCosts of 5 is
                            // displayed as -5 in the local currency, and the promo entry is hidden
                            // so a code cannot be entered while one is applied.
                            if (cartCheckoutViewModel.DiscountCosts.HasValue)
                            {
                                discountTextView.Text = (cartCheckoutViewModel.DiscountCosts.Value * -1).ToCurrencyString(countryCode);
                                promoCodeLayout.Visibility = ViewStates.Gone;
                                discountLayout.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                // With no discount, the promo entry is offered and the discount
                                // row with its remove button is hidden.
                                promoCodeLayout.Visibility = ViewStates.Visible;
                                discountLayout.Visibility = ViewStates.Gone;
                            }
                        });
                    }
                    catch (System.Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            ShowError("Oops!", ex.Message);
                        });
                    }
                });
        }
    }
}
