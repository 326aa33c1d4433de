/*
 * Shows the cost breakdown for the current order and lets the user apply a promo code before
 * moving on to upload. LoadView fetches the review model for orderId on a pool thread. Then, on
 * the UI thread, it clears the receipt container and adds one row per print, an optional discount
 * row, a shipping row and the total. The promo button opens a dialog whose text box is kept in a
 * field so the VALIDATE handler can read it. Validation runs on a pool thread and, on success,
 * calls LoadView again to redraw the receipt; the continue button passes orderId on to
 * UploadActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Order Review", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OrderReviewActivity : BaseActivity
    {
        /// <summary>
        /// Holds the latest review fetched for orderId; LoadView and the validate handler write it
        /// on worker threads, and it is read when the receipt is drawn.
        /// </summary>
        private PrintsOrderReviewModel printsOrderReviewModel;
        private LinearLayout checkoutItemsContainer;
        private TextView totalTextView;
        private Button promoCodeButton;
        private Button continueButton;
        /// <summary>
        /// Created fresh on each promo button click and read by ValidateButton_Click, so it holds
        /// the text box of the most recently opened dialog.
        /// </summary>
        private EditText promoCodeEditText;

        protected override int LayoutResource => Resource.Layout.activity_checkout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            checkoutItemsContainer = FindViewById<LinearLayout>(Resource.Id.checkout_items_container);
            totalTextView = FindViewById<TextView>(Resource.Id.total_text_view);
            promoCodeButton = FindViewById<Button>(Resource.Id.promo_code_button);
            continueButton = FindViewById<Button>(Resource.Id.continue_button);
            LoadView();
            promoCodeButton.Click += PromoCodeButton_Click;
            continueButton.Click += ContinueButton_Click;
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(UploadActivity));
            // UploadActivity receives the order under the extra key orderId; request code 0 is the
            // same one AddAddressActivity uses.
            intent.PutExtra("orderId", orderId);
            StartActivityForResult(intent, 0);
        }

        private void LoadView()
        {
            var loading = ShowLoading();
            // The async lambda becomes an async void delegate: the pool callback returns at the
            // first await, so the try/catch inside is the only thing that sees service failures.
            System.Threading.ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var orderService = App.Container.Resolve<OrderService>();
                        printsOrderReviewModel = await orderService.GetPrintsOrderReview(orderId);
                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // Clearing first keeps a redraw after a promo code from adding a
                            // second copy of every row.
                            checkoutItemsContainer.RemoveAllViews();
                            // Read once so that every price on the receipt is formatted for the
                            // same country.
                            string countryCode = GetCountryCode();
                            foreach (var item in printsOrderReviewModel.Prints)
                            {
                                var cartItemView = LayoutInflater.Inflate(Resource.Layout.receipt_item, null);
                                // The row title is the display size from PrintSizeCode followed by
                                // four spaces and the quantity in parentheses, so a quantity of 3
                                // ends the title with "    (3)".
                                cartItemView.FindViewById<TextView>(Resource.Id.item_title_text_view).Text = PrintSizeCode.GetDisplaySize(item.Size) + string.Format("    ({0})", item.Quantity);
                                cartItemView.FindViewById<TextView>(Resource.Id.item_price_text_view).Text = item.Cost.ToCurrencyString(countryCode);
                                checkoutItemsContainer.AddView(cartItemView);
                            }

                            // The discount row appears only when the model carries a discount
                            // value, and it reads as a negative amount because "- " is placed
                            // before the formatted value.
                            if (printsOrderReviewModel.Discount.HasValue)
                            {
                                var discountView = LayoutInflater.Inflate(Resource.Layout.receipt_item, null);
                                discountView.FindViewById<TextView>(Resource.Id.item_title_text_view).Text = "Discount";
                                discountView.FindViewById<TextView>(Resource.Id.item_price_text_view).Text = $"- {printsOrderReviewModel.Discount.Value.ToCurrencyString(countryCode)}";
                                checkoutItemsContainer.AddView(discountView);
                            }


                            var shippingView = LayoutInflater.Inflate(Resource.Layout.receipt_item, null);
                            shippingView.FindViewById<TextView>(Resource.Id.item_title_text_view).Text = "Shipping";
                            shippingView.FindViewById<TextView>(Resource.Id.item_price_text_view).Text = printsOrderReviewModel.ShippingCost.ToCurrencyString(countryCode);
                            checkoutItemsContainer.AddView(shippingView);

                            // The total is the model's Totalcost as given; it is not added up from
                            // the rows shown above.
                            totalTextView.Text = printsOrderReviewModel.Totalcost.ToCurrencyString(countryCode);
                        });
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Oops!", ex.Message);
                    });
                }
            }
            );
        }

        private void PromoCodeButton_Click(object sender, EventArgs e)
        {
            promoCodeEditText = new EditText(this);
            promoCodeEditText.Hint = "Enter promo code here.";
            var layoutParams = new LinearLayout.LayoutParams(
            LinearLayout.LayoutParams.MatchParent,
            LinearLayout.LayoutParams.MatchParent);
            // Side margins of 20 pixels keep the text box away from the dialog edges.
            layoutParams.RightMargin = 20;
            layoutParams.LeftMargin = 20;
            promoCodeEditText.LayoutParameters = layoutParams;
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("Promo Code");
            builder.SetPositiveButton("VALIDATE", ValidateButton_Click);
            builder.SetNegativeButton("CANCEL", CancelButton_Click);
            builder.SetView(promoCodeEditText);
            builder.Show();
        }

        /// <summary>
        /// Nothing to do here: the dialog's buttons dismiss it on their own, and the order is left
        /// unchanged.
        /// </summary>
        private void CancelButton_Click(object sender, DialogClickEventArgs e)
        {
            
        }

        private void ValidateButton_Click(object sender, DialogClickEventArgs e)
        {
            // The code is read on the UI thread before the work is queued.
            string promoCode = promoCodeEditText.Text;
            var loading = ShowLoading();
            System.Threading.ThreadPool.QueueUserWorkItem(async ev =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();
                        var customer = customerService.GetCustomer();
                        var orderService = App.Container.Resolve<OrderService>();
                        // If ValidateCoupon throws, nothing below it runs, and the exception's
                        // message is shown under the title "Promo Code Error".
                        await orderService.ValidateCoupon(orderId, promoCode, customer);
                        printsOrderReviewModel = await orderService.GetPrintsOrderReview(orderId);
                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // LoadView shows its own loading indicator and fetches the review
                            // again before redrawing, so the receipt reflects the coupon.
                            LoadView();
                        });
                    }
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
    }
}
