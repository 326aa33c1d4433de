/*
 * Launcher entry that starts App Center analytics and crash reporting and initialises the app
 * container. It then opens WelcomeActivity when no country has been saved locally, or HomeActivity
 * otherwise, and finishes itself so Back does not return to the splash screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using Android.OS;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/SplashTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppCenter.Start("<APP_CENTER_APP_SECRET>", typeof(Analytics), typeof(Crashes));

            // App.Container is used immediately afterwards, so Initialize must run first.
            App.Initialize();

            using (var scope = App.Container.BeginLifetimeScope())
            {
                var referenceDataService = App.Container.Resolve<ReferenceDataService>();

                LocalSettings localSettings = referenceDataService.GetLocalSettings();

                // The null-conditional makes missing settings count the same as a missing country
                // code; both lead to the welcome screen.
                if (localSettings?.CountryCode == null)
                {
                    var welcomeIntent = new Intent(this, typeof(WelcomeActivity));
                    // ClearTop with SingleTop makes an existing instance of the target receive the
                    // intent, with the activities above it cleared, instead of a new instance
                    // being created.
                    welcomeIntent.AddFlags(ActivityFlags.ClearTop);
                    welcomeIntent.AddFlags(ActivityFlags.SingleTop);
                    this.StartActivity(welcomeIntent);
                }
                else
                {
                    var intent = new Intent(this, typeof(HomeActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.SingleTop);
                    this.StartActivity(intent);
                }
            }

            // Finishing here takes the splash screen off the back stack once the next screen has
            // been started.
            this.Finish();
        }
    }
}
