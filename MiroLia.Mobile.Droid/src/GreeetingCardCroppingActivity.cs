/*
 * Shows the picked image in a crop view locked to the passed width:height ratio. When the crop
 * finishes, a pool thread cuts the same rectangle from the full-size file, saves it through
 * GreetingCardService, writes a thumbnail and hands both paths back. The crop button only starts
 * GetCroppedImageAsync; the result arrives through the CropImageComplete event wired in OnCreate.
 */
using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Autofac;
using Com.Theartofdev.Edmodo.Cropper;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Crops the picked image file (extra "path") at selectedScaledWidth:selectedScaledHeight,
    /// saves the crop and a small thumbnail beside it, and returns Ok with croppedImagePath and
    /// thumbnailPath. The builders start it with request code 1000.
    /// </summary>
    [Activity(Label = "Crop & Position", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GreeetingCardCroppingActivity : BaseActivity
    {
        CropImageView cropImageView;
        Button cropButton;
        string path;

        protected override int LayoutResource => Resource.Layout.activity_cropping;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The picked image's file path, used both to show the image and to decode it again for
            // the real crop.
            path = Intent.GetStringExtra("path");

            cropButton = FindViewById<Button>(Resource.Id.btn_crop);
            cropImageView = FindViewById<CropImageView>(Resource.Id.cropImageView);

            // The crop box keeps the product's proportions; the user only moves and resizes it.
            cropImageView.SetAspectRatio(Intent.GetIntExtra("selectedScaledWidth", 1), Intent.GetIntExtra("selectedScaledHeight", 1));
            // With the ratio fixed, the default of 1 for a missing extra matters: no size extras
            // at all gives a square 1:1 box.
            cropImageView.SetFixedAspectRatio(true);
            cropImageView.SetImageUriAsync(Android.Net.Uri.Parse("file://" + path));
            cropImageView.CropImageComplete += CropImageView_CropImageComplete;

            cropButton.Click += (sender, e) => cropImageView.GetCroppedImageAsync();
        }

        void CropImageView_CropImageComplete(object sender, CropImageView.CropImageCompleteEventArgs e)
        {
            // The crop rect is in the original image's pixels, which DecodeFile gives back.
            var cropRect = e.P1.CropRect;
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    string croppedImagePath;
                    // Decodes the whole file at full size and copies out the crop rect. For
                    // example, a rect at (100, 50) sized 600×400 gives a 600×400 bitmap.
                    var cropped = Bitmap.CreateBitmap(BitmapFactory.DecodeFile(path), cropRect.Left, cropRect.Top, cropRect.Width(), cropRect.Height());

                    using (var scope = App.Container.BeginLifetimeScope())
                    using (var stream = new MemoryStream())
                    {
                        // Encoded as JPEG at quality 100; the stream then holds the whole encoded
                        // image for SaveCroppedPhoto.
                        cropped.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                        croppedImagePath = await App.Container.Resolve<GreetingCardService>().SaveCroppedPhoto(stream);
                    }

                    // The thumbnail sits beside the crop: "<guid>.jpg" gets "<guid>_thumb.jpg".
                    var thumbnailPath = System.IO.Path.ChangeExtension(croppedImagePath, null) + "_thumb.jpg";
                    using (var thumbnailStream = new FileStream(thumbnailPath, FileMode.Create))
                    {
                        // The thumbnail is made from the saved crop file rather than the in-memory
                        // bitmap, and it is written at JPEG quality 90.
                        new BitmapProvider().GetThumbnail(ContentResolver, croppedImagePath).Compress(Bitmap.CompressFormat.Jpeg, 90, thumbnailStream);
                    }

                    // Hiding the indicator, setting the result and Finish run on the UI thread,
                    // not on this pool thread.
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        var intent = new Intent();
                        intent.PutExtra("croppedImagePath", croppedImagePath);
                        intent.PutExtra("thumbnailPath", thumbnailPath);
                        SetResult(Result.Ok, intent);
                        Finish();
                    });
                }
                catch (Exception ex)
                {
                    // On failure the activity stays open with the crop view, so the user can press
                    // the crop button again.
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Error", ex.Message);
                    });
                }
            });
        }
    }
}
