/*
 * Shows the review screen for a framed-print order: it loads a review model for orderId on a
 * worker thread and draws one cost row per framed print, an optional discount row, a shipping row
 * and the total. The user can apply a promo code, which is validated on a worker and then triggers
 * LoadView again so every row is rebuilt, or continue to the photo upload screen. Work follows the
 * same pattern of loading indicator, Autofac lifetime scope, thread-pool worker and RunOnUiThread
 * for view updates or errors.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Order Review", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FramedPrintOrderReviewActivity : BaseActivity
    {
        /// <summary>
        /// Replaced by each LoadView call and by ValidateButton_Click; the UI callback draws
        /// whatever was assigned last.
        /// </summary>
        private FramedPrintOrderReviewModel framedPrintsOrderReviewModel;
        /// <summary>
        /// Holds rows inflated at run time; it is emptied on every render.
        /// </summary>
        private LinearLayout checkoutItemsContainer;
        private TextView itemTitleTextView;
        private TextView totalTextView;
        private Button promoCodeButton;
        private Button continueButton;

        private EditText promoCodeEditText;

        protected override int LayoutResource => Resource.Layout.activity_framedprintorderreview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            checkoutItemsContainer = FindViewById<LinearLayout>(Resource.Id.CheckoutItemsContainer);
            itemTitleTextView = FindViewById<TextView>(Resource.Id.itemTitle);
            totalTextView = FindViewById<TextView>(Resource.Id.totalTextView);
            promoCodeButton = FindViewById<Button>(Resource.Id.promoCodeButton);
            continueButton = FindViewById<Button>(Resource.Id.ContinueButton);

            itemTitleTextView.Text = "Framed Prints";
            // Loading is queued before the handlers are attached.
            LoadView();
            promoCodeButton.Click += PromoCodeButton_Click;
            continueButton.Click += ContinueButton_Click;
        }

        private void ContinueButton_Click(object sender, System.EventArgs e)
        {
            // The upload screen receives the same orderId, plus the product category that marks
            // the order as framed prints.
            var nextIntent = new Intent(this, typeof(PhotoBlockUploadActivity));
            nextIntent.PutExtra("orderId", orderId);
            nextIntent.PutExtra("productCategory", (int)ProductCategory.FramedPrint);
            StartActivityForResult(nextIntent, 0);
        }

        private void LoadView()
        {
            var loading = ShowLoading();

            // The review lookup is synchronous, so this worker lambda is not async.
            ThreadPool.QueueUserWorkItem(
                (object state) =>
                {
                    try
                    {
                        using (var scope = App.Container.BeginLifetimeScope())
                        {
                            var framedPrintService = App.Container.Resolve<FramedPrintService>();
                            framedPrintsOrderReviewModel = framedPrintService.GetFramedPrintOrderReview(orderId);
                        }

                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // Clearing first means a second LoadView, such as the one after a
                            // promo code is validated, replaces the rows instead of adding a
                            // second copy.
                            checkoutItemsContainer.RemoveAllViews();


                            var countryCode = GetCountryCode();

                            foreach (var item in framedPrintsOrderReviewModel.FramedPrints)
                            {
                                var itemView = LayoutInflater.Inflate(Resource.Layout.checkout_cart_cost_item, null);
                                // The title is the display size, four spaces and the quantity in
                                // brackets; for example, a quantity of 3 gives "<size>    (3)".
                                itemView.FindViewById<TextView>(Resource.Id.cost_title_text_view).Text = FramedPrintSizeCode.GetDisplaySize(item.Size) + string.Format("    ({0})", item.Quantity);
                                itemView.FindViewById<TextView>(Resource.Id.cost_price_text_view).Text = item.Cost.ToCurrencyString(countryCode);
                                checkoutItemsContainer.AddView(itemView);
                            }

                            // The discount row appears only when the model has a discount and
                            // shows a "- " prefix before the formatted positive amount.
                            if (framedPrintsOrderReviewModel.Discount.HasValue)
                            {
                                var discountView = LayoutInflater.Inflate(Resource.Layout.checkout_cart_cost_item, null);
                                discountView.FindViewById<TextView>(Resource.Id.cost_title_text_view).Text = "Discount";
                                discountView.FindViewById<TextView>(Resource.Id.cost_price_text_view).Text = "- " + framedPrintsOrderReviewModel.Discount.Value.ToCurrencyString(countryCode);
                                checkoutItemsContainer.AddView(discountView);
                            }

                            // Shipping is always added after the items and any discount, so the
                            // rows read items, discount, shipping.
                            var deliveryView = LayoutInflater.Inflate(Resource.Layout.checkout_cart_cost_item, null);
                            deliveryView.FindViewById<TextView>(Resource.Id.cost_title_text_view).Text = "Shipping";
                            deliveryView.FindViewById<TextView>(Resource.Id.cost_price_text_view).Text = framedPrintsOrderReviewModel.ShippingCost.ToCurrencyString(countryCode);
                            checkoutItemsContainer.AddView(deliveryView);

                            // The total comes from the model as given; it is not summed from the
                            // rows above.
                            totalTextView.Text = framedPrintsOrderReviewModel.Totalcost.ToCurrencyString(countryCode);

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

        private void PromoCodeButton_Click(object sender, System.EventArgs e)
        {
            // A new input is built every time the dialog opens, so ValidateButton_Click always reads
            // the box belonging to the dialog that was just confirmed.
            promoCodeEditText = new EditText(this) { Hint = "Enter promo code here." };
            var lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // The 20-pixel side margins keep the input from touching the dialog edges.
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
            // The text is read on the UI thread before the work moves to a worker thread.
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
                        var framedPrintService = App.Container.Resolve<FramedPrintService>();
                        // A rejected code throws, skips the model refresh and ends in the "Promo
                        // Code Error" dialog.
                        await framedPrintService.ValidateCoupon(orderId, promoCode, customer);
                        framedPrintsOrderReviewModel = framedPrintService.GetFramedPrintOrderReview(orderId);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // LoadView shows its own indicator after this one is hidden and refetches
                        // the model before redrawing, so the new discount row and total appear.
                        LoadView();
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
    }
}
