/*
 * Shows the canvas order review. It fetches the order's canvas lines, optional discount, shipping
 * and total on a pool thread, then rebuilds the row list on the UI thread. OnCreate binds the
 * views and calls LoadView once. The promo button opens a dialog whose VALIDATE action sends the
 * typed code to the canvas service and replaces the shared canvasOrderReviewModel field with a new
 * review. Both background paths resolve services from App.Container, fetch canvas prices for the
 * current country code, and hide their loading indicator whether the work succeeds or fails.
 * Continue passes orderId and the canvas category on to the photo upload screen.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared;
using System.Net.Http;
using Java.IO;
using Android.Views;
using Android.Content;
using MiroLia.Moblile.Shared.Services;
using Autofac;
using System.Threading;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.PM;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Order Review", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CanvasOrderReviewActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_canvas_order_review;

        LinearLayout checkoutItemsContainer;
        TextView itemTitleTextView;
        TextView totalTextView;
        Button promoCodeButton;
        Button continueButton;

        EditText promoCodeEditText;

        /// <summary>
        /// Written on pool threads by LoadView and ValidateButton_Click. It is read on the UI
        /// thread inside LoadView's RunOnUiThread callback, after that same work item has assigned
        /// it.
        /// </summary>
        CanvasOrderReviewModel canvasOrderReviewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            checkoutItemsContainer = FindViewById<LinearLayout>(Resource.Id.checkoutItemsContainer);
            itemTitleTextView = FindViewById<TextView>(Resource.Id.itemTitleTextView);
            totalTextView = FindViewById<TextView>(Resource.Id.totalTextView);
            promoCodeButton = FindViewById<Button>(Resource.Id.promoCodeButton);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);

            // The title is fixed text because this screen only reviews canvas items.
            itemTitleTextView.Text = "Premium Canvas Prints";

            // LoadView only queues work, so the rows appear after OnCreate returns. Until then the
            // container stays empty.
            LoadView();

            promoCodeButton.Click += PromoCodeButton_Click;
            continueButton.Click += ContinueButton_Click;
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(PhotoBlockUploadActivity));
            // orderId is an inherited field, so the upload screen works on the same order that
            // this review was built from.
            intent.PutExtra("orderId", orderId);
            intent.PutExtra("productCategory", (int)ProductCategory.Canvas);
            StartActivityForResult(intent, 0);
        }

        private void PromoCodeButton_Click(object sender, EventArgs e)
        {
            // A new EditText is made on every click, and ValidateButton_Click reads this field, so it
            // always refers to the box in the most recent dialog.
            promoCodeEditText = new EditText(this);
            promoCodeEditText.Hint = "Enter promo code here.";

            // The 20-pixel side margins keep the input box off the dialog edges while it still
            // fills the width.
            var lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            lp.RightMargin = 20;
            lp.LeftMargin = 20;
            promoCodeEditText.LayoutParameters = lp;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle("Promo Code");

            builder.SetPositiveButton("VALIDATE", ValidateButton_Click);

            builder.SetNegativeButton("CANCEL", CancelButton_Click);

            builder.SetView(promoCodeEditText);

            builder.Show();
        }

        /// <summary>
        /// Left empty on purpose. The dialog closes itself, so CANCEL discards the typed code
        /// without touching the order.
        /// </summary>
        private void CancelButton_Click(object sender, DialogClickEventArgs e)
        {
        }

        private void ValidateButton_Click(object sender, DialogClickEventArgs e)
        {            
            // The text is read here on the UI thread, before the work is queued, so the pool
            // thread never touches the EditText.
            var promoCode = promoCodeEditText.Text;

            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async o =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();
                        var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                        var customer = customerService.GetCustomer();
                        var canvasService = App.Container.Resolve<CanvasService>();
                        // Prices are fetched first because both ValidateCoupon and
                        // GetCanvasOrderReview take them for the current country.
                        var productPrices = await referenceDataService.GetProductPrices(ProductCategory.Canvas, GetCountryCode());

                        // Any exception from validation skips the review refresh below. Its
                        // Message is shown under the "Promo Code Error" title.
                        await canvasService.ValidateCoupon(orderId, promoCode, customer, productPrices);

                        canvasOrderReviewModel = canvasService.GetCanvasOrderReview(orderId, productPrices);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);

                        // This does not render the model it just built. LoadView fetches prices
                        // and the review again, then redraws from that result.
                        LoadView();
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

        private void LoadView()
        {
            var loading = ShowLoading();
            // Like ValidateButton_Click, this work has a try/catch, so a failed price or review fetch
            // hides the loading indicator and shows an error.
            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var canvasService = App.Container.Resolve<CanvasService>();
                        var referenceDataService = App.Container.Resolve<ReferenceDataService>();

                        var productPrices = await referenceDataService.GetProductPrices(ProductCategory.Canvas, GetCountryCode());

                        canvasOrderReviewModel = canvasService.GetCanvasOrderReview(orderId, productPrices);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);

                        // Cleared first so that each call, the initial load and every successful
                        // validation, replaces the rows instead of adding duplicates.
                        checkoutItemsContainer.RemoveAllViews();

                        var countryCode = GetCountryCode();

                        foreach (var canvasItem in canvasOrderReviewModel.Canvases)
                        {
                            // Every row uses lv_cart_item: itemTextView holds the label and
                            // itemValueTextView holds the amount.
                            var v = LayoutInflater.Inflate(Resource.Layout.lv_cart_item, null);

                            // For example, a quantity of 2 appends four spaces and "(2)" after the
                            // display size.
                            var quantity = $"    ({canvasItem.Quantity})";

                            v.FindViewById<TextView>(Resource.Id.itemTextView).Text = Moblile.Shared.Constants.CanvasSizeCode.GetDisplaySize(canvasItem.Size) + quantity;
                            v.FindViewById<TextView>(Resource.Id.itemValueTextView).Text = canvasItem.Cost.ToCurrencyString(countryCode);

                            checkoutItemsContainer.AddView(v);
                        }

                        // Discount is nullable. Its row is added only when the review carries a
                        // value, and the amount is prefixed with "- ".
                        if (canvasOrderReviewModel.Discount != null)
                        {
                            var discountView = LayoutInflater.Inflate(Resource.Layout.lv_cart_item, null);

                            discountView.FindViewById<TextView>(Resource.Id.itemTextView).Text = "Discount";
                            discountView.FindViewById<TextView>(Resource.Id.itemValueTextView).Text = $"- {canvasOrderReviewModel.Discount.Value.ToCurrencyString(countryCode)}";

                            checkoutItemsContainer.AddView(discountView);
                        }

                        // The shipping row is always added last, so rows appear in this order:
                        // canvases, then discount, then shipping.
                        var shippingView = LayoutInflater.Inflate(Resource.Layout.lv_cart_item, null);

                        shippingView.FindViewById<TextView>(Resource.Id.itemTextView).Text = "Shipping";
                        shippingView.FindViewById<TextView>(Resource.Id.itemValueTextView).Text = canvasOrderReviewModel.ShippingCost.ToCurrencyString(countryCode);

                        checkoutItemsContainer.AddView(shippingView);

                        // The total comes from the model's Totalcost and is not summed from the
                        // rows above.
                        totalTextView.Text = canvasOrderReviewModel.Totalcost.ToCurrencyString(countryCode);
                    });
                }
                catch (Exception ex)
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
