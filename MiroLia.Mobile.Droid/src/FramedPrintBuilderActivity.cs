/*
 * Builds one framed print. The size and orientation passed in choose a white or black, portrait or
 * landscape mockup. The user picks a single photo, crops it to 8x10 or 10x8, and sees the crop
 * previewed inside the frame. The picker result starts GreeetingCardCroppingActivity. The cropped
 * path comes back in a later OnActivityResult call, which sets filePath and imageSelected.
 * Continue is blocked until then. After that, on a pool thread, it creates an order when orderId
 * is -1 or loads the current one, adds the framed print line, and moves to the photo blocks
 * review.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Com.Nguyenhoanglam.Imagepicker.Model;
using Com.Nguyenhoanglam.Imagepicker.UI.Imagepicker;
using MiroLia.Mobile.Droid.Helpers;
using System.Threading;
using MiroLia.Moblile.Shared.Services;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Square.Picasso;
using Environment = Android.OS.Environment;
using AlertDialog = Android.App.AlertDialog;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Framed Prints", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FramedPrintBuilderActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_frame_print_builder;

        ImageView imageView;
        ImageButton imageButton;
        Button continueButton;

        /// <summary>
        /// Holds the size code sent by FramedPrintListActivity, either "8x10white" or "8x10black".
        /// </summary>
        string size;
        bool portrait;

        string filePath;

        bool imageSelected;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            size = Intent.GetStringExtra("size");
            // Defaults to portrait when the extra is missing.
            portrait = Intent.GetBooleanExtra("portrait", true);

            imageView = FindViewById<ImageView>(Resource.Id.imageView);
            imageButton = FindViewById<ImageButton>(Resource.Id.imageButton);
            imageButton.Click += ImageButton_Click;

            continueButton = FindViewById<Button>(Resource.Id.continueButton);
            continueButton.Click += ContinueButton_Click;

            // GetLayoutParams also sizes imageButton, so it must run after imageButton has been
            // found.
            imageView.LayoutParameters = GetLayoutParams();

            // Any size other than "8x10white", including null, falls through to the black mockups.
            if (size == "8x10white")
            {
                if (portrait)
                    imageView.SetImageResource(Resource.Drawable.framed_print_mockup_white_portrait);
                else
                    imageView.SetImageResource(Resource.Drawable.framed_print_mockup_white_landscape);
            }
            else
            {
                if (portrait)
                    imageView.SetImageResource(Resource.Drawable.framed_print_mockup_black_portrait);
                else
                    imageView.SetImageResource(Resource.Drawable.framed_print_mockup_black_landscape);
            }
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            if (!imageSelected)
            {
                ShowError("No Photo Selected", "Please select a photo to continue.");
                return;
            }

            // Only reached once a cropped image has been decoded and imageSelected has been set.
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(state =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();

                    Order order = null;
                    // An orderId of -1 means no order has been saved yet, so a new one is created
                    // with the device name and country.
                    if (orderId == -1)
                        order = orderService.SaveInitialOrder(DeviceHelper.GetDeviceName(this), GetCountryCode());
                    else
                        order = orderService.GetOrder();

                    var framedPrintService = App.Container.Resolve<FramedPrintService>();
                    // The unit price is fixed here and stored together with the size code and the
                    // cropped file path.
                    framedPrintService.AddFramedPrintOrder(order.Id, size, 22.95M, filePath);

                    // orderId is updated on the pool thread before the UI callback reads it to
                    // build the next intent.
                    orderId = order.Id;
                }

                RunOnUiThread(() =>
                {
                    HideLoading(loading);

                    var intent = new Intent(this, typeof(SlectedPhotoBlocksReviewActivity));
                    intent.PutExtra("orderId", orderId);
                    intent.PutExtra("productCategory", (int)ProductCategory.FramedPrint);
                    StartActivityForResult(intent, 0);

                    // Finish runs after the next screen starts, so pressing back from the review
                    // does not return to this builder.
                    Finish();
                });
            });
        }

        private void ImageButton_Click(object sender, EventArgs e)
        {
            ImagePicker.With(this)
                .SetFolderMode(true)
                .SetFolderTitle("Folder")
                .SetImageTitle("Tap to select")
                .SetMultipleMode(false)
                .SetMaxSize(10)
                .SetShowCamera(true)
                .Start();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // A result with request code 100 is read as the picker result, which lists the chosen
            // images under "ImagePickerImages".
            if (resultCode == Result.Ok && requestCode == 100)
            {
                var images = data.GetParcelableArrayListExtra("ImagePickerImages");

                // If nothing was picked, it returns without cropping and leaves the current
                // preview as it is.
                if (images.Count == 0)
                {
                    return;
                }

                var image = (Image)images[0];

                var intent = new Intent(this, typeof(GreeetingCardCroppingActivity));
                intent.PutExtra("path", image.Path);
                // The crop ratio follows the mockup orientation: 8 wide by 10 high for portrait,
                // and 10 by 8 for landscape.
                if (portrait)
                {
                    intent.PutExtra("selectedScaledWidth", 8);
                    intent.PutExtra("selectedScaledHeight", 10);
                }
                else
                {
                    intent.PutExtra("selectedScaledWidth", 10);
                    intent.PutExtra("selectedScaledHeight", 8);
                }
                StartActivityForResult(intent, 1000);
            }
            else if (resultCode == Result.Ok)
            {
                var path = data.GetStringExtra("croppedImagePath");

                // filePath is set before the existence check. A missing file therefore changes
                // filePath but leaves imageSelected unchanged.
                filePath = path;

                var croppedImageFile = new Java.IO.File(path);

                if (!croppedImageFile.Exists())
                {
                    ShowError("Error", "Image not found");
                    return;
                }

                // Decodes with ARGB_8888 so the preview keeps full color and alpha.
                var options = new BitmapFactory.Options()
                {
                    InPreferredConfig = Bitmap.Config.Argb8888
                };

                var cropped = BitmapFactory.DecodeFile(path, options);
                imageButton.SetScaleType(ImageView.ScaleType.CenterCrop);
                imageButton.SetImageBitmap(cropped);

                imageSelected = true;
            }

            // The base handler is called for every result, including cancelled ones and those
            // handled above.
            base.OnActivityResult(requestCode, resultCode, data);
        }



        /// <summary>
        /// Sizes the mockup to half the screen height when portrait, or to the full width when
        /// landscape. It also sets imageButton's size as a fraction of the mockup, and both are
        /// centered. Example, portrait with a 2000-pixel-high screen: height is 1000, so the mockup
        /// width is (int)(1000 / 1.1235956) = 889, and the button is (int)(889 * 0.7) = 622 by 750.
        /// Example, landscape with a 1080-pixel-wide screen: the mockup height is (int)(1080 * 0.8)
        /// = 864, and the button height is (int)(864 * 0.72) = 622.
        /// </summary>
        private RelativeLayout.LayoutParams GetLayoutParams()
        {
            var display = WindowManager.DefaultDisplay;
            var screenSize = new Android.Graphics.Point();
            display.GetSize(screenSize);
            var width = screenSize.X;
            var height = screenSize.Y / 2;

            var scale = 0f;

            var mockUpWidth = 0;
            var mockUpHeight = 0;

            if (portrait)
            {
                scale = 1.1235956f;

                mockUpWidth = (int)(height / scale);
                mockUpHeight = height;

            }
            else
            {
                scale = 0.8f;

                mockUpWidth = width;
                mockUpHeight = (int)(width * scale);
            }

            var layout = new RelativeLayout.LayoutParams(mockUpWidth, mockUpHeight);
            layout.AddRule(LayoutRules.CenterInParent);

            var imgW = .0f;
            var imgH = .0f;

            if (portrait)
            {
                imgH = 0.75f;
                imgW = 0.7f;
            }
            else
            {
                imgH = 0.72f;
                imgW = 0.7f;
            }

            // The button is sized as a fraction of the mockup so the photo sits inside the frame
            // drawing, not over the whole mockup.
            RelativeLayout.LayoutParams imgsize = new RelativeLayout.LayoutParams((int)(mockUpWidth * imgW), (int)(mockUpHeight * imgH));
            imgsize.AddRule(LayoutRules.CenterInParent);

            imageButton.LayoutParameters = imgsize;

            return layout;
        }
    }
}
