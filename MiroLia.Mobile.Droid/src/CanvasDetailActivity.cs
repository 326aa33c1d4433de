/*
 * Shows a fixed product page for canvas prints. OnCreate fills the title and description with
 * hard-coded text, loads a bundled drawable into the image view through Picasso, and wires the
 * continue button to open the size picker.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.AppCompat.App;
using Square.Picasso;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Premium Canvas Prints", Theme = "@style/MasterDetailTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CanvasDetailActivity : BaseActivity
    {
        Button continueButton;
        ImageView imageView;

        TextView titleTextView;
        TextView descriptionTextView;

        /// <summary>
        /// The layout must contain textViewTitle, textViewDescription, btnContinue and
        /// imageViewImage1, or the FindViewById calls below return null and the assignments that
        /// follow throw.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.activityCanvasDetail;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            titleTextView = FindViewById<TextView>(Resource.Id.textViewTitle);
            descriptionTextView = FindViewById<TextView>(Resource.Id.textViewDescription);

            titleTextView.Text = "PREMIUM CANVAS PRINTS";
            descriptionTextView.Text = "Crafted using the best materials to the highest standards possible. Hand stretched on to thick pine gallery stretcher bars.";

            continueButton = FindViewById<Button>(Resource.Id.btnContinue);

            continueButton.Click += ContinueButton_Click;

            imageView = FindViewById<ImageView>(Resource.Id.imageViewImage1);

            Picasso.With(this).Load(Resource.Drawable.paper_printing_framed).Into(imageView);
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CanvasSizeActivity));
            // Started for a result with request code 0, though this class does not override
            // OnActivityResult to read it.
            StartActivityForResult(intent, 0);
        }
    }
}
