/*
 * Shared base for the app's Android screens. On creation it logs a Firebase screen-view event
 * named after the concrete class, points the alert library at this activity, reads an optional
 * "orderId" extra, inflates the subclass's layout and, if that layout has a toolbar, makes it the
 * action bar with an up button. Subclasses supply their layout through LayoutResource. The helpers
 * show error, confirmation and loading dialogs, hide the keyboard, choose a country code, and tag
 * AppCenter with the stored customer's email, resolving services from the Autofac container.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using Firebase.Analytics;
using MiroLia.Moblile.Shared.Services;
using InteractiveAlert;
using Microsoft.AppCenter;
using Plugin.CurrentActivity;
using Java.Util;
using Android.Net;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace MiroLia.Mobile.Droid
{
    public class BaseActivity : AppCompatActivity
    {       
        /// <summary>
        /// Holds -1 when the launching intent carries no "orderId" extra.
        /// </summary>
        internal int orderId;
        private FirebaseAnalytics firebaseAnalytics;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            // Every "Activity" in the type name is removed, so a subclass named CheckoutActivity
            // is logged as screen "Checkout".
            var screenName = GetType().Name.Replace("Activity", "");
            Bundle param = new Bundle();
            param.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
            firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ScreenView, param);
            // Registers a factory that returns this activity, so alerts from the library attach to
            // the screen being created.
            InteractiveAlerts.Init(() => this);
            orderId = this.Intent.GetIntExtra("orderId", -1);
            // The toolbar lookup below depends on this inflation having happened first.
            SetContentView(this.LayoutResource);
            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

			// Layouts without a view whose id is toolbar skip the action-bar setup.
			if (Toolbar != null)
            {
                this.SetSupportActionBar(Toolbar);
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                this.SupportActionBar.SetHomeButtonEnabled(true);
            }
        }
       
        public Toolbar Toolbar { get; set; }
      
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow acts like the back button; the base handler still runs and its result
            // is returned.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// A saved country code takes precedence. Otherwise a network country ISO of "gb" in any
        /// case gives "GB", and any other value gives "IE".
        /// </summary>
        public string GetCountryCode()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                var localSettings = referenceDataService.GetLocalSettings();
                if (localSettings?.CountryCode != null)
                    return localSettings.CountryCode;

                var telephonyManager =
                (Android.Telephony.TelephonyManager)GetSystemService(Context.TelephonyService);

                if (telephonyManager.NetworkCountryIso.ToLower() == "gb")
                    return "GB";
                else
                    return "IE";
            }
        }

        public AlertDialog ShowError(string title, string message, Action action = null)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
			builder.SetMessage(message);
            // OK runs the optional action, and the dialog closes either way.
            builder.SetPositiveButton("OK", (sender, e) => { if (action != null) action(); });
            var dialog = builder.Show();
            return dialog;
        }

        public AlertDialog ShowConfirmation(string title, string message, Action action)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetNegativeButton("Cancel", (sender, e) => { });
            builder.SetPositiveButton("OK", (sender, e) => { action(); });
            var dialog = builder.Show();
            return dialog;
        }

        /// <summary>
        /// The dialog cannot be cancelled, so the user cannot dismiss it by pressing back; close it
        /// through HideLoading. When message is null, the layout's own text is kept.
        /// </summary>
        public AlertDialog ShowLoading(string message = null)
        {
            var builder = new AlertDialog.Builder(this);
			var view = LayoutInflater.Inflate(Resource.Layout.progress_view, null);
			if (message != null)
				view.FindViewById<TextView>(Resource.Id.utilText).Text = message;
			builder.SetView(view);
            builder.SetCancelable(false);
            return builder.Show();
        }

        /// <summary>
        /// A null dialog is ignored, and any exception from Cancel or Dispose is swallowed.
        /// </summary>
        public void HideLoading(AlertDialog dialog)
		{
			try
			{
				if (dialog != null)
				{
					dialog.Cancel();
					dialog.Dispose();
				}			
			}
			catch(Exception)
			{
			}			
		}

        protected virtual int LayoutResource { get; }
        /// <summary>
        /// This property can only be set, and setting it has no effect when no toolbar was found.
        /// </summary>
        protected int ActionBarIcon
        {
            set {
                Toolbar?.SetNavigationIcon(value);
            }
        }

        public void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
			// Without a focused view there is no window token to hide the keyboard from.
			if (CurrentFocus != null) 
			{
				inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
			}

        }

        public void SetAppCenterUserId()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var customerService = App.Container.Resolve<CustomerService>();
                var customer = customerService.GetCustomer();

                // When no customer is stored, the AppCenter user id is left unchanged.
                if (customer != null)
                {
                    AppCenter.SetUserId(customer.EmailAdddress);
                }
            }
		}
    }
}
