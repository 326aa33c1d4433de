/*
 * Shows a review of a photo block order and lets the user apply a promo code before continuing to
 * upload. OnCreate binds the views, starts LoadView and wires the buttons. LoadView fetches prices
 * for the country code and the order review model on a thread-pool thread, then rebuilds the row
 * list on the UI thread. The promo dialog's VALIDATE button sends the code with the customer and
 * prices, refetches the review, then calls LoadView again so the rows and total are redrawn. Both
 * background paths hide the loading indicator and show the exception message if any step throws.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;
using System;
using System.Threading;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// The screen is locked to portrait, so orientation changes do not recreate the activity.
    /// </summary>
    [Activity(Label = "Order Review", Theme = "@style/MasterDetailTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PhotoBlockOrderReviewActivity : BaseActivity
    {
        /// <summary>
        /// Written on a thread-pool thread by LoadView and ValidateButton_Click and read on the UI
        /// thread when the rows are drawn.
        /// </summary>
        private PhotoBlockOrderReviewModel photoBlockOrderReviewModel;
        private LinearLayout checkoutItemsContainer;
        private TextView itemTitleTextView;
        private TextView totalTextView;
        private Button promoCodeButton;
        private Button continueButton;
        /// <summary>
        /// Replaced each time the promo dialog opens, so ValidateButton_Click reads whichever field
        /// belongs to the most recently shown dialog.
        /// </summary>
        private EditText promoCodeEditText;
        protected override int LayoutResource => Resource.Layout.PhotoBlockOrderReviewActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            checkoutItemsContainer = FindViewById<LinearLayout>(Resource.Id.checkoutItemsContainer);
            itemTitleTextView = FindViewById<TextView>(Resource.Id.itemTitleTextView);
            totalTextView = FindViewById<TextView>(Resource.Id.totalTextView);
            promoCodeButton = FindViewById<Button>(Resource.Id.promoCodeButton);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);

            itemTitleTextView.Text = "Photo Blocks";
            LoadView();
            promoCodeButton.Click += PromoCodeButton_Click;
            continueButton.Click += ContinueButton_Click;
        }

        /// <summary>
        /// The next screen receives the order id and the product category as an int, and it is
        /// started with request code 0.
        /// </summary>
        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(PhotoBlockUploadActivity));
            intent.PutExtra("orderId", orderId);
            intent.PutExtra("productCategory", (int)ProductCategory.PhotoBlock);
            StartActivityForResult(intent, 0);
        }

        private void LoadView()
        {
            // The handle from ShowLoading is passed to HideLoading on both the success and the
            // error path.
            var loading = this.ShowLoading();
            ThreadPool.QueueUserWorkItem(async o =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var service = App.Container.Resolve<Moblile.Shared.Services.PhotoBlockService>();
                        var referenceDataService = App.Container.Resolve<Moblile.Shared.Services.ReferenceDataService>();
                        var countryCode = GetCountryCode();
                        // Prices are fetched first because GetPhotoBlockOrderReview takes them as
                        // an argument.
                        var photoBlockPrices = await referenceDataService.GetProductPrices(ProductCategory.PhotoBlock, countryCode);
                        photoBlockOrderReviewModel = await service.GetPhotoBlockOrderReview(orderId, photoBlockPrices);
                    }
                    // View changes are posted back to the UI thread because this code runs on a
                    // thread-pool thread.
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // LoadView also runs after a promo code is validated, so clearing the old
                        // rows first keeps them from being added twice.
                        checkoutItemsContainer.RemoveAllViews();
                        // Read again here because the earlier value is local to the background
                        // block.
                        var countryCode = GetCountryCode();
                        // Rows are added in a fixed order: one per photo block, then an optional
                        // discount row, then shipping. For example, two blocks with a discount
                        // give four rows.
                        foreach (var photoBlock in photoBlockOrderReviewModel.PhotoBlocks)
                        {
                            var itemView = LayoutInflater.Inflate(Resource.Layout.OrderReviewItem, null);
                            var titleTextView = itemView.FindViewById<TextView>(Resource.Id.orderItemTitle);
                            var priceTextView = itemView.FindViewById<TextView>(Resource.Id.orderItemPriceTextView);
                            // The title shows the display size, four spaces, and the quantity in
                            // parentheses, e.g. a quantity of 3 ends with "    (3)".
                            titleTextView.Text = $"{Moblile.Shared.Constants.PhotoBlockSizeCode.GetDisplaySize(photoBlock.Size)}    ({photoBlock.Quantity})";
                            priceTextView.Text = photoBlock.Cost.ToCurrencyString(countryCode);
                            checkoutItemsContainer.AddView(itemView);
                        }

                        // The discount row is shown only when Discount has a value, and its amount
                        // is prefixed with "- ".
                        if (photoBlockOrderReviewModel.Discount.HasValue)
                        {
                            var discountItemView = LayoutInflater.Inflate(Resource.Layout.OrderReviewItem, null);
                            discountItemView.FindViewById<TextView>(Resource.Id.orderItemTitle).Text = "Discount";
                            discountItemView.FindViewById<TextView>(Resource.Id.orderItemPriceTextView).Text = $"- {photoBlockOrderReviewModel.Discount.Value.ToCurrencyString(countryCode)}";
                            checkoutItemsContainer.AddView(discountItemView);
                        }

                        var shippingItemView = LayoutInflater.Inflate(Resource.Layout.OrderReviewItem, null);
                        shippingItemView.FindViewById<TextView>(Resource.Id.orderItemTitle).Text = "Shipping";
                        shippingItemView.FindViewById<TextView>(Resource.Id.orderItemPriceTextView).Text = photoBlockOrderReviewModel.ShippingCost.ToCurrencyString(countryCode);
                        checkoutItemsContainer.AddView(shippingItemView);
                        // The total comes straight from the model's Totalcost and is not summed
                        // from the rows shown above.
                        totalTextView.Text = photoBlockOrderReviewModel.Totalcost.ToCurrencyString(countryCode);
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // Only the exception message is shown. The rows from any earlier
                        // successful load stay on screen.
                        ShowError("Oops!", ex.Message);
                    });
                }
            });
        }

        private void PromoCodeButton_Click(object sender, EventArgs e)
        {
            // A new input is created on every click, with 20-pixel left and right margins inside
            // the dialog.
            promoCodeEditText = new EditText(this);
            promoCodeEditText.Hint = "Enter promo code here.";
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            layoutParams.RightMargin = 20;
            layoutParams.LeftMargin = 20;
            promoCodeEditText.LayoutParameters = layoutParams;
            var builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle("Promo Code");
            builder.SetPositiveButton("VALIDATE", ValidateButton_Click);
            builder.SetNegativeButton("CANCEL", CancelButton_Click);
            builder.SetView(promoCodeEditText);
            builder.Show();
        }

        /// <summary>
        /// Left empty because the dialog closes itself when either button is pressed.
        /// </summary>
        private void CancelButton_Click(object sender, DialogClickEventArgs e)
        {
        }

        private void ValidateButton_Click(object sender, DialogClickEventArgs e)
        {
            // The text is read on the UI thread before the work is queued.
            var promoCode = promoCodeEditText.Text;
            var loading = ShowLoading();
            ThreadPool.QueueUserWorkItem(async t =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<Moblile.Shared.Services.CustomerService>();
                        var referenceDataService = App.Container.Resolve<Moblile.Shared.Services.ReferenceDataService>();
                        var customer = customerService.GetCustomer();
                        var service = App.Container.Resolve<Moblile.Shared.Services.PhotoBlockService>();
                        var photoBlockPrices = await referenceDataService.GetProductPrices(ProductCategory.PhotoBlock, GetCountryCode());
                        // If the coupon is rejected and this call throws, the review is not
                        // refetched and the error dialog shows the message.
                        await service.ValidateCoupon(orderId, promoCode, customer, photoBlockPrices);
                        photoBlockOrderReviewModel = await service.GetPhotoBlockOrderReview(orderId, photoBlockPrices);
                    }
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // LoadView fetches the prices and review again and rebuilds the rows, so
                        // the result of the fetch above is replaced.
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
    }
}
