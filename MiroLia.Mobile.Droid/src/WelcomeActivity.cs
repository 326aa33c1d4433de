/*
 * Lets the user pick which of two print labs, Ireland or the United Kingdom, serves them, then
 * stores that country code and moves on to the home screen. OnCreate fills two selectable rows
 * from a fixed list of PrintLabModel entries, putting the lab that matches GetCountryCode in the
 * top row, and stores each row's country code in its Tag. A row click swaps the two radio images
 * and copies the tapped row's Tag into the selected code. The continue button does nothing until a
 * row has been picked; after that it saves the code off the UI thread and then starts
 * HomeActivity.
 */
using Android.App;
using Android.OS;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Autofac;
using System.Threading;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.Entities;
using Android.Views.Animations;
using Android.Views;
using Android.Graphics;
using Android.Preferences;
using Android.Content.PM;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "LoginActivity", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WelcomeActivity : BaseActivity
    {
        private LinearLayout labLayout1;
        private LinearLayout labLayout2;
        private ImageView flagImageView1;
        private ImageView flagImageView2;
        private ImageView labSelectedImage1;
        private ImageView labSelectedImage2;
        private TextView countryLabel1;
        private TextView countryLabel2;

        private TextView countryDescriptionLabel1;
        private TextView countryDescriptionLabel2;

        private Button letsGoButton;
        /// <summary>
        /// Index 0 is Ireland and index 1 is the United Kingdom; the two branches below rely on
        /// this order.
        /// </summary>
        private IList<PrintLabModel> printLabModels;
        /// <summary>
        /// Stays null until a row is tapped, and while it is null the continue button will not
        /// proceed.
        /// </summary>
        private string slectedCountryCode;

        protected override int LayoutResource { get { return Resource.Layout.activity_welcome; } }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            labLayout1 = FindViewById<LinearLayout>(Resource.Id.labLayout1);
            labLayout2 = FindViewById<LinearLayout>(Resource.Id.labLayout2);
            labLayout2.Tag = 1;
            flagImageView1 = FindViewById<ImageView>(Resource.Id.flagImageView1);
            flagImageView2 = FindViewById<ImageView>(Resource.Id.flagImageView2);
            labSelectedImage1 = FindViewById<ImageView>(Resource.Id.labSelectedImage1);
            labSelectedImage2 = FindViewById<ImageView>(Resource.Id.labSelectedImage2);
            countryLabel1 = FindViewById<TextView>(Resource.Id.countryLabel1);
            countryLabel2 = FindViewById<TextView>(Resource.Id.countryLabel2);
            countryDescriptionLabel1 = FindViewById<TextView>(Resource.Id.countryDescriptionLabel1);
            countryDescriptionLabel2 = FindViewById<TextView>(Resource.Id.countryDescriptionLabel2);

            letsGoButton = FindViewById<Button>(Resource.Id.letsGoButton);

            printLabModels = new List<PrintLabModel>();
            printLabModels.Add(new PrintLabModel { Country = "Ireland", CountryCode = "IE", CountryDescription = "Printed in our Dublin Print Lab.", Flag = Resource.Drawable.flag_ie });
            printLabModels.Add(new PrintLabModel { Country = "United Kingdom", CountryCode = "GB", CountryDescription = "Printed in our London Print Lab.", Flag = Resource.Drawable.flag_gb });

            // GB puts the United Kingdom in the top row; any other code puts Ireland on top.
            if (GetCountryCode() == "GB")
            {
                countryLabel2.Text = printLabModels[0].Country;
                countryDescriptionLabel2.Text = printLabModels[0].CountryDescription;
                flagImageView2.SetImageResource(printLabModels[0].Flag);
                // Each row's Tag holds the country code of the lab it shows, so the click handlers
                // need not know which layout got which lab.
                labLayout2.Tag = "IE";

                countryLabel1.Text = printLabModels[1].Country;
                countryDescriptionLabel1.Text = printLabModels[1].CountryDescription;
                flagImageView1.SetImageResource(printLabModels[1].Flag);
                labLayout1.Tag = "GB";
            }
            else
            {
                countryLabel2.Text = printLabModels[1].Country;
                countryDescriptionLabel2.Text = printLabModels[1].CountryDescription;
                flagImageView2.SetImageResource(printLabModels[1].Flag);
                labLayout2.Tag = "GB";

                countryLabel1.Text = printLabModels[0].Country;
                countryDescriptionLabel1.Text = printLabModels[0].CountryDescription;
                flagImageView1.SetImageResource(printLabModels[0].Flag);
                labLayout1.Tag = "IE";
            }


            labLayout1.Click += LabLayout1_Click;
            labLayout2.Click += LabLayout2_Click;
            letsGoButton.Click += LetsGoButton_Click;
        }

        private void LetsGoButton_Click(object sender, System.EventArgs e)
        {
            // With nothing picked, both rows fade in again as a hint and no navigation happens.
            if (slectedCountryCode == null)
            {
                var anim = AnimationUtils.LoadAnimation(this, Resource.Animation.abc_fade_in);
                labLayout1.StartAnimation(anim);
                labLayout2.StartAnimation(anim);
                return;
            }

            var loading = this.ShowLoading();

            // Runs on a thread pool thread, where the service call is made; view work is sent back
            // through RunOnUiThread because views may only be touched on the UI thread.
            async void action(object e)
            {
                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                    referenceDataService.SetCountryCode(slectedCountryCode);
                    RunOnUiThread(() =>
                     {
                         this.HideLoading(loading);
                         var intent = new Intent(this, typeof(HomeActivity));
                         StartActivity(intent);
                     });
                }
            }

            // Queued on the thread pool so the UI thread is not blocked while the country code is
            // saved.
            ThreadPool.QueueUserWorkItem(action);
        }

        private void LabLayout2_Click(object sender, System.EventArgs e)
        {
            labSelectedImage1.SetImageResource(Resource.Drawable.radio_btn_unselected);
            labSelectedImage2.SetImageResource(Resource.Drawable.radio_btn_selected);
            // For example, when the detected code is GB, this row shows Ireland, so tapping it
            // selects IE.
            slectedCountryCode = labLayout2.Tag.ToString();
        }

        private void LabLayout1_Click(object sender, System.EventArgs e)
        {
            labSelectedImage1.SetImageResource(Resource.Drawable.radio_btn_selected);
            labSelectedImage2.SetImageResource(Resource.Drawable.radio_btn_unselected);
            slectedCountryCode = labLayout1.Tag.ToString();
        }
    }

    /// <summary>
    /// Describes one print lab; Flag holds a drawable resource id that is passed to
    /// SetImageResource.
    /// </summary>
    public class PrintLabModel
    {
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string CountryDescription { get; set; }
        public int Flag { get; set; }
    }
}
