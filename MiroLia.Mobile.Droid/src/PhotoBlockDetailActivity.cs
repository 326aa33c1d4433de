/*
 * Shows a fixed photo-block title, description and image, and its Continue button opens
 * PhotoBlockSizeActivity. Nothing is loaded from the network or database: both texts are literals,
 * and the image is a bundled drawable put into the first image view.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Square.Picasso;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Static detail page for photo blocks. Continue opens the photo block size list.
    /// </summary>
    [Activity(Label = "Photo Blocks", Theme = "@style/MasterDetailTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PhotoBlockDetailActivity : BaseActivity
    {
        Button continueButton;
        ImageView imageView;

        TextView titleTextView;
        TextView descriptionTextView;

        protected override int LayoutResource => Resource.Layout.activity_photo_block_detail;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            titleTextView = FindViewById<TextView>(Resource.Id.textViewTitle);
            descriptionTextView = FindViewById<TextView>(Resource.Id.textViewDescription);

            titleTextView.Text = "PHOTO BLOCKS";
            descriptionTextView.Text = "Your photo printed on a solid block that stands on its own, with a smooth finish and clean edges.";

            continueButton = FindViewById<Button>(Resource.Id.btnContinue);

            continueButton.Click += ContinueButton_Click;

            imageView = FindViewById<ImageView>(Resource.Id.imageViewImage1);

            // Picasso loads the drawable by resource id, so no download is involved; it decodes
            // the image off the UI thread and sets it on the view when it is ready.
            Picasso.With(this).Load(Resource.Drawable.category_photoblock).Into(imageView);
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(PhotoBlockSizeActivity));
            StartActivityForResult(intent, 0);
        }
    }
}
