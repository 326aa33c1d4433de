/*
 * Shows the payment confirmation with a Done button. Done and the back key both start the home
 * screen and finish this activity, so the user cannot step back into the paid flow.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using Autofac;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared;
using Android.Content.PM;

namespace MiroLia.Mobile.Droid.Activities
{
	[Activity(Label = "Payment Confirmed", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class PaymentConfirmedActivity : BaseActivity
	{
		Button doneButton;

		protected override int LayoutResource
		{
			get { return Resource.Layout.activity_payment_confirmed; }
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            this.doneButton = FindViewById<Button>(Resource.Id.doneButton);
            this.doneButton.Click += DoneButton_Click;
        }

        /// <summary>
        /// Overridden without calling the base method, so back never just returns to the previous
        /// screen.
        /// </summary>
        public override void OnBackPressed()
        {
            NavigateHome();
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            NavigateHome();
        }

        /// <summary>
        /// Starts the home screen and closes this one, so back from home does not return here.
        /// </summary>
        public void NavigateHome()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            StartActivityForResult(intent, 0);
            Finish();
        }
	}
}
