/*
 * Lets the user pick one photo, crop it to the shape of a chosen print size, and add it to an
 * order as a photo block or canvas. OnCreate reads the size, orientation and product category from
 * the launching intent and sizes the image button from them. GetLayoutParams also stores the
 * scaled width and height that are later handed to the cropping screen. Tapping the button opens
 * the image picker, whose result is forwarded to the cropper. The cropper's result is checked,
 * shown on the button and kept as filePath, and the continue button then saves the order item on a
 * worker thread and moves on to the review screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;
using Java.IO;
using Com.Nguyenhoanglam.Imagepicker.Model;
namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Photo Block Builder", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
    public class PhotoBlockBuilderActivity : BaseActivity
    {
        private ImageButton imageButton;
        /// <summary>
        /// Size key such as "size8x10" from the intent. It selects the aspect ratio in
        /// GetLayoutParams and is matched against ProductPriceViewModel.Size when pricing.
        /// </summary>
        private string size;
        /// <summary>
        /// Pixel box computed by GetLayoutParams and passed to the cropper as extras, so the crop
        /// keeps the same proportions as the on-screen button.
        /// </summary>
        private int selectedScaledWidth;
        private int selectedScaledHeight;
        /// <summary>
        /// Defaults to true when the intent has no "portrait" extra. It decides which dimension
        /// GetLayoutParams fixes and which ratio GetAspectRatio returns.
        /// </summary>
        private bool portrait;
        private Button continueButton;
        /// <summary>
        /// Set together with filePath only after a cropped image passes the checks in
        /// OnActivityResult; the continue button refuses to proceed while it is false.
        /// </summary>
        private bool imageSelected;
        private string filePath;
        private ProductCategory productCategory;

        protected override int LayoutResource => Resource.Layout.activity_photo_block_builder;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            size = Intent.GetStringExtra("size");
            portrait = Intent.GetBooleanExtra("portrait", true);
            // A missing "productCategory" extra becomes the enum value 0.
            productCategory = (ProductCategory)Intent.GetIntExtra("productCategory",0);
            if (productCategory == ProductCategory.Canvas)
            {
                Title = "Canvas Builder";
            }
            imageButton = FindViewById<ImageButton>(Resource.Id.imageButton);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);
            // Must come after size and portrait are read, since GetLayoutParams depends on both
            // and also stores the crop dimensions.
            imageButton.LayoutParameters = GetLayoutParams();
            imageButton.Click += ImageButton_Click;
            continueButton.Click += ContinueButton_Click;
        }

        void ContinueButton_Click(object sender, EventArgs e)
        {
            if (!imageSelected)
            {
                ShowError("No Photo Selected", "Please select a photo to continue.");
                return;
            }
            var loading = ShowLoading();
            // Order lookup, pricing and saving run off the UI thread; the loading indicator is
            // hidden and navigation happens back on the UI thread once they finish.
            ThreadPool.QueueUserWorkItem(async (state) =>
            {
                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    Order order = null;
                    // An orderId of -1 means no order exists yet, so one is created from the
                    // device name and country code; otherwise the current order is fetched.
                    if (orderId == -1)
                    {
                        order = orderService.SaveInitialOrder(DeviceHelper.GetDeviceName(this), GetCountryCode());
                    }
                    else
                    {
                        order = orderService.GetOrder();
                    }
                    //add photo block to order
                    var refDataService = App.Container.Resolve<ReferenceDataService>();
                    // Only PhotoBlock and Canvas add an item, and any other category goes straight
                    // to navigation with the order's id. The price is the first entry for the
                    // country whose Size equals the size extra.
                    if (productCategory == ProductCategory.PhotoBlock)
                    {
                        IList<ProductPriceViewModel> prices = await refDataService.GetProductPrices(ProductCategory.PhotoBlock, GetCountryCode());

                        PhotoBlockService photoBlockService = App.Container.Resolve<PhotoBlockService>();
                        photoBlockService.AddPhotoBlockToOrder(order.Id, size, prices.FirstOrDefault(x => x.Size == size).Price, this.filePath);
                    }
                    else
                    {
                        if (productCategory == ProductCategory.Canvas)
                        {
                            IList<ProductPriceViewModel> prices = await refDataService.GetProductPrices(ProductCategory.Canvas, GetCountryCode());

                            CanvasService canvasService = App.Container.Resolve<CanvasService>();
                            await canvasService.AddCanvasToOrder(order.Id, size, prices.FirstOrDefault(x => x.Size == size).Price, this.filePath);

                        }
                    }
                    // Stored so the review screen receives the id of the order the item was just
                    // added to.
                    orderId = order.Id;
                }
                RunOnUiThread(() =>
                {
                    HideLoading(loading);

                    //proceed to confirmation page
                    var intent = new Intent(this, typeof(SlectedPhotoBlocksReviewActivity));
                    intent.PutExtra("orderId", this.orderId);
                    intent.PutExtra("productCategory", (int)this.productCategory);
                    // The review screen is started and this builder is finished, so going back
                    // does not return here.
                    StartActivityForResult(intent, 0);
                    Finish();
                });
            });
        }

        private void ImageButton_Click(object sender, EventArgs e)
        {
            // Single selection with folders and a camera option; the chosen image comes back
            // through OnActivityResult.
            Com.Nguyenhoanglam.Imagepicker.UI.Imagepicker.ImagePicker.With(this)
                          .SetFolderMode(true)
                          .SetFolderTitle("Folder")
                          .SetImageTitle("Tap to select")
                          .SetMultipleMode(false)
                          .SetMaxSize(10)
                          .SetShowCamera(true)
                          .Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Request code 100 is handled as the picker result. The first image's path and the
            // stored scaled size go to the cropper under request code 1000, and an empty list
            // leaves the screen unchanged.
            if (resultCode == Result.Ok && requestCode == 100)
            {
                System.Collections.IList images = data.GetParcelableArrayListExtra("ImagePickerImages");
                if (images.Count == 0)
                {
                    return;
                }
                Com.Nguyenhoanglam.Imagepicker.Model.Image image = (Com.Nguyenhoanglam.Imagepicker.Model.Image)images[0];
                var intent = new Intent(this, typeof(GreeetingCardCroppingActivity));
                intent.PutExtra("path", image.Path);
                intent.PutExtra("selectedScaledWidth", selectedScaledWidth);
                intent.PutExtra("selectedScaledHeight", selectedScaledHeight);
                StartActivityForResult(intent, 1000);
            }
            else if (resultCode == Result.Ok)
            {
                var croppedImagePath = data.GetStringExtra("croppedImagePath");

                // filePath and imageSelected are set only after the existence and size checks
                // pass, so a rejected crop leaves the earlier selection in place.
                File file = new File(croppedImagePath);

                if(!file.Exists())
                {
                    ShowError("Error", "Image not found");
                    return;
                }

                if (productCategory == ProductCategory.Canvas)
                {
                    // Canvas crops must be at least 1000 KB. A 900,000-byte file gives about 878.9
                    // and is rejected, while a 1,100,000-byte file gives about 1074.2 and passes.
                    double fileSize = (double)file.Length() / 1024;
                    if (fileSize < 1000)
                    {
                        ShowError("Image Too Small", ValidationMessages.PhotoSizeTooSmallMessage);
                        return;
                    }
                }

                BitmapFactory.Options options= new BitmapFactory.Options();
                options.InPreferredConfig = Bitmap.Config.Argb8888;
                Bitmap bitmap = BitmapFactory.DecodeFile(croppedImagePath, options);
                imageButton.SetScaleType(ImageView.ScaleType.CenterCrop);
                imageButton.SetImageBitmap(bitmap);
                filePath = croppedImagePath;
                imageSelected = true;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private RelativeLayout.LayoutParams GetLayoutParams()
        {
            Display display = WindowManager.DefaultDisplay;
            Point screenSize = new Point();
            display.GetSize(screenSize);

            int width = screenSize.X;
            int height = screenSize.Y;

            // 700 pixels are taken off the screen height before the box is fitted.
            height = height - 700;

            decimal aspectRatio = 0;
            // Each size passes its shorter side first, so reversed keys such as "size18x12",
            // "size20x16" and "size24x16" get the same ratios as "size12x18", "size16x20" and
            // "size16x24". Sizes not listed leave aspectRatio at 0.
            switch (this.size)
            {
                case "size5x7":
                    aspectRatio = GetAspectRatio(5.0M, 7.0M);
                    break;
                case "size6x8":
                    aspectRatio = GetAspectRatio(6.0M, 8.0M);
                    break;
                case "size8x8":
                    aspectRatio = GetAspectRatio(8.0M, 8.0M);
                    break;
                case "size8x10":
                    aspectRatio = GetAspectRatio(8.0M, 10.0M);
                    break;
                case "size8x12":
                    aspectRatio = GetAspectRatio(8.0M, 12.0M);
                    break;
                case "size12x16":
                    aspectRatio = GetAspectRatio(12.0M, 16.0M);
                    break;
                case "size12x18":
                    aspectRatio = GetAspectRatio(12.0M, 18.0M);
                    break;
                case "size16x20":
                    aspectRatio = GetAspectRatio(16.0M, 20.0M);
                    break;

                case "size12x12":
                    aspectRatio = GetAspectRatio(12.0M, 12.0M);
                    break;
                case "size18x12":
                    aspectRatio = GetAspectRatio(12.0M, 18.0M);
                    break;
                case "size16x16":
                    aspectRatio = GetAspectRatio(16.0M, 16.0M);
                    break;
                case "size20x16":
                    aspectRatio = GetAspectRatio(16.0M, 20.0M);
                    break;
                case "size24x16":
                    aspectRatio = GetAspectRatio(16.0M, 24.0M);
                    break;

            }

            // Portrait fixes the height and derives the width, while landscape fixes the width. On
            // a 1080x1920 screen with "size8x10", portrait gives height 1220, ratio 1.25 and width
            // 976; landscape gives ratio 0.8, width 1080 and height 864.
            if (portrait)
            {
                selectedScaledWidth = (int)(height / aspectRatio);
                selectedScaledHeight = height;
            }
            else
            {
                selectedScaledWidth = width;
                selectedScaledHeight = (int)(width * aspectRatio);
            }

            var layoutParams = new RelativeLayout.LayoutParams(selectedScaledWidth, selectedScaledHeight);
            layoutParams.AddRule(LayoutRules.CenterInParent);

            return layoutParams;
        }

        /// <summary>
        /// Returns long side over short side in portrait (8 and 10 give 1.25) and short over long
        /// otherwise (0.8). That is why GetLayoutParams divides the height by it in portrait and
        /// multiplies the width by it in landscape.
        /// </summary>
        private decimal GetAspectRatio(decimal width, decimal height)
        {
            if (portrait)
            {
                return height / width;
            }
            else
            {
                return width / height;
            }
        }
    }
}
