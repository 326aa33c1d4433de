/*
 * Lets the user crop one media-store image to the aspect ratio of a print size, then records the
 * crop on the current order as a SelectedPhoto. OnCreate reads printSizeCode, orderId and imageId
 * from the intent, fixes an initial landscape ratio and starts loading the image asynchronously.
 * When loading finishes, the ratio is flipped to match the image's orientation. The crop button
 * only requests the crop; the result arrives in CropImageComplete. That handler saves the order on
 * a pool thread, then returns Result.Ok with the image id and finishes on the UI thread.
 */
using System;
using Android.App;
using Android.OS;
using Autofac;
using Com.Theartofdev.Edmodo.Cropper;
using MiroLia.Mobile.Droid.Helpers;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using MiroLia.Moblile.Shared.Services;
using Android.App.Job;
using Android.Content;
using static Android.Graphics.Bitmap;
using Android.Graphics;
using MiroLia.Moblile.Shared.Helpers;
using System.Drawing;
using Android.Database;
using Android.Provider;
using Android.Media;
using Square.Picasso;

#nullable disable
namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Crop & Position", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
    public class CroppingActivity : BaseActivity
    {
        CropImageView cropImageView;
        Button cropButton;
        string imageId;

        protected override int LayoutResource => Resource.Layout.activity_cropping;

        public string printSizeCode { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.cropButton = this.FindViewById<Button>(Resource.Id.btn_crop);
            this.cropImageView = this.FindViewById<Com.Theartofdev.Edmodo.Cropper.CropImageView>(Resource.Id.cropImageView);
            this.printSizeCode = this.Intent.GetStringExtra("printSizeCode");
            // The value is -1 when the caller sent no "orderId" extra.
            this.orderId = this.Intent.GetIntExtra("orderId", -1);
            this.imageId = this.Intent.GetStringExtra("imageId");

            // These are landscape ratios. CropImageView_SetImageUriComplete replaces them once the
            // image's real orientation is known.
            switch (this.printSizeCode)
            {
                case "size6x4":
                    this.cropImageView.SetAspectRatio(6, 4);
                    break;
                case "size5x5":
                    this.cropImageView.SetAspectRatio(5, 5);
                    break;
                case "size7x5":
                    this.cropImageView.SetAspectRatio(7, 5);
                    break;
                case "size8x6":
                    this.cropImageView.SetAspectRatio(8, 6);
                    break;
                case "size10x8":
                    this.cropImageView.SetAspectRatio(10, 8);
                    break;
                default:
                    break;
            }


            // With a fixed ratio, the user can move and scale the crop window but cannot change
            // its shape.
            this.cropImageView.SetFixedAspectRatio(true);
            // The image URI is the external content URI followed by "/" and the media id.
            this.cropImageView.SetImageUriAsync(Android.Net.Uri.Parse(MediaHelper.ExternalContentUri?.ToString() + "/" + this.imageId));

            this.cropImageView.SetImageUriComplete += this.CropImageView_SetImageUriComplete;
            this.cropImageView.CropImageComplete += this.CropImageView_CropImageComplete;

            this.cropButton.Click += this.CropButton_Click;
        }

        void CropButton_Click(object sender, EventArgs e)
        {
            // Nothing is returned here. The cropped result is delivered to
            // CropImageView_CropImageComplete.
            this.cropImageView.GetCroppedImageAsync();
        }

        void CropImageView_CropImageComplete(object sender, CropImageView.CropImageCompleteEventArgs e)
        {
            // Right and Bottom of WholeImageRect are stored as the original width and height.
            var orginal = e.P1.WholeImageRect;
            var cropDimensions = e.P1.CropRect;

            // The order is read and saved off the UI thread. Wait blocks this pool thread until
            // SaveOrder completes, so the activity finishes only after the save has returned.
            System.Threading.ThreadPool.QueueUserWorkItem(e1 =>
            {
                using (App.Container.BeginLifetimeScope())
                {
                    OrderService orderService = App.Container.Resolve<OrderService>();
                    Moblile.Shared.Entities.Order order = orderService.GetOrder();

                    // Example: for a CropRect of (500, 250, 3500, 2250), CropPositionX is 500,
                    // CropPositionY is 250, the width is 3000 and the height is 2000. Every new
                    // selection starts at quantity 1 with no rotation.
                    var selectedPhoto = new Moblile.Shared.Entities.SelectedPhoto()
                    {
                        Identifier = this.imageId,
                        OriginalImageWidth = orginal.Right,
                        OriginalImageHeight = orginal.Bottom,
                        CropPositionX = cropDimensions.Left,
                        CropPositionY = cropDimensions.Top,
                        CropRectangleWidth = cropDimensions.Width(),
                        CropRectangleHeight = cropDimensions.Height(),
                        Quantity = 1,
                        RotationAngle = 0
                    };

                    // The photo is filed under the print size code it was cropped for.
                    order.SaveSelectedPhoto(this.printSizeCode, selectedPhoto);
                    orderService.SaveOrder(order).Wait();
                }

                this.RunOnUiThread(() =>
                {
                    // The image id goes back as a string. SelectPhotosActivity parses it to mark
                    // the matching grid item as selected.
                    var intent = new Android.Content.Intent();
                    intent.PutExtra("imageId", this.imageId);
                    this.SetResult(Result.Ok, intent);
                    this.Finish();
                });
            });
        }

        /// <summary>
        /// Matches the ratio to the image's orientation. For 6x4, a 4000x3000 image gets 6:4 and a
        /// 3000x4000 image gets 4:6. A 90- or 270-degree rotation flips the orientation; other
        /// angles do not.
        /// </summary>
        void CropImageView_SetImageUriComplete(object sender, CropImageView.SetImageUriCompleteEventArgs e)
        {

            // A square image counts as landscape, because only a strictly greater height makes it
            // portrait.
            bool isPortait = e.P0.WholeImageRect.Bottom > e.P0.WholeImageRect.Right;
            if (e.P0.RotatedDegrees == 90 || e.P0.RotatedDegrees == 270)
            {
                isPortait = !isPortait;
            }

            int width = 0;
            int height = 0;

            switch (this.printSizeCode)
            {
                case "size6x4":
                    width = isPortait ? 4 : 6;
                    height = isPortait ? 6 : 4;
                    break;
                case "size5x5":
                    // A square print needs no orientation, so both values are 5 either way.
                    width = 5;
                    height = 5;
                    break;
                case "size7x5":
                    width = isPortait ? 5 : 7;
                    height = isPortait ? 7 : 5;
                    break;
                case "size8x6":
                    width = isPortait ? 6 : 8;
                    height = isPortait ? 8 : 6;
                    break;
                case "size10x8":
                    width = isPortait ? 8 : 10;
                    height = isPortait ? 10 : 8;
                    break;
                default:
                    break;
            }

            // Example: code "size7x5" with a 3000x4000 image and no rotation gives isPortait true,
            // so the ratio becomes 5:7.
            this.cropImageView.SetAspectRatio(width, height);
        }
    }
}
