/*
 * Shows the baby or wedding form for the chosen template. Continue reads the form on the UI thread
 * and runs the save on a pool thread. The save creates the card order once and adds the details to
 * it. If a customer is signed in, it then fetches the template and each of its pages in display
 * order, fills one page model from the details, saves it and opens the order review. If nobody is
 * signed in, it stops after adding the details and starts the login screen; when login answers,
 * OnActivityResult calls SaveCard again, reusing the order already started.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Takes the baby or wedding details for the card (extras templateId and greetingCardType),
    /// fills the template's pages with them, saves the card and opens the card's order review.
    /// Nobody signed in means the login screen first.
    /// </summary>
    [Activity(Label = "Card Details", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GreetingCardBuilderActivity : BaseActivity
    {
        /// <summary>
        /// Request code for the login screen, matched in OnActivityResult to run the save again.
        /// </summary>
        const int SignInRequestCode = 2000;

        /// <summary>
        /// -1 when the extra is missing.
        /// </summary>
        int templateId;
        GreetingCardType greetingCardType;
        Button continueButton;

        /// <summary>
        /// Only the baby fields are set for a baby card and only the wedding fields otherwise; the
        /// other group stays null.
        /// </summary>
        EditText babyNameEditText;
        EditText babyBirthDateEditText;
        EditText babyBirthTimeEditText;
        EditText babyWeightEditText;

        EditText herNameEditText;
        EditText hisNameEditText;
        EditText dateMarriedEditText;

        protected override int LayoutResource => Resource.Layout.activity_greeting_card_builder;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            templateId = Intent.GetIntExtra("templateId", -1);
            // The extra must hold a GreetingCardType name; a missing or unknown name makes
            // Enum.Parse throw here.
            greetingCardType = Enum.Parse<GreetingCardType>(Intent.GetStringExtra("greetingCardType"));

            var detailsContainer = FindViewById<LinearLayout>(Resource.Id.detailsContainer);
            continueButton = FindViewById<Button>(Resource.Id.continueButton);
            continueButton.Click += (sender, e) => SaveCard();

            // The form for the card type goes into the container.
            if (greetingCardType == GreetingCardType.BabyCard)
            {
                Title = "Baby Thank You Card";
                // Inflated without a parent and added afterwards, so the fields are looked up on
                // this inflated view.
                var details = LayoutInflater.Inflate(Resource.Layout.activity_baby_details, null);
                babyNameEditText = details.FindViewById<EditText>(Resource.Id.babyNameEditText);
                babyBirthDateEditText = details.FindViewById<EditText>(Resource.Id.babyBirthDateEditText);
                babyBirthTimeEditText = details.FindViewById<EditText>(Resource.Id.babyBirthTimeEditText);
                babyWeightEditText = details.FindViewById<EditText>(Resource.Id.babyWeightEditText);
                detailsContainer.AddView(details);
            }
            else
            {
                Title = "Wedding Thank You Card";
                var details = LayoutInflater.Inflate(Resource.Layout.activity_wedding_details, null);
                herNameEditText = details.FindViewById<EditText>(Resource.Id.herNameEditText);
                hisNameEditText = details.FindViewById<EditText>(Resource.Id.hisNameEditText);
                dateMarriedEditText = details.FindViewById<EditText>(Resource.Id.dateMarriedEditText);
                detailsContainer.AddView(details);
            }

            // The preview drawable name is the card prefix plus the template id. For example,
            // template 3 of a wedding card gives "WTC_3".
            FindViewById<ImageView>(Resource.Id.imageView).SetImageDrawable(
                GreeetingCardDetailActivity.GetDrawable(this, (greetingCardType == GreetingCardType.BabyCard ? "BTC_" : "WTC_") + templateId));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The login screen answers FirstUser once someone has signed in.
            if (requestCode == SignInRequestCode && resultCode == Result.FirstUser)
            {
                SaveCard();
            }
        }

        /// <summary>
        /// Dates are typed as dd/MM/yyyy and times as HH:mm; anything else counts as missing, so the
        /// service's message names the field.
        /// </summary>
        static DateTime? ParseDate(string text, string format)
        {
            // Exact parse in the invariant culture: "14:30" with "HH:mm" gives a value, while
            // "2:30 pm" or a null or empty field gives null. A time-only parse carries the current
            // day as its date part.
            return DateTime.TryParseExact(text?.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value) ? value : null;
        }

        private void SaveCard()
        {
            // The fields are read here on the UI thread; the pool thread must not touch the views.
            var babyDetails = greetingCardType == GreetingCardType.BabyCard ? new BabyDetails
            {
                BabyName = babyNameEditText.Text,
                BabyBirthDate = ParseDate(babyBirthDateEditText.Text, "dd/MM/yyyy"),
                BabyBirthTime = ParseDate(babyBirthTimeEditText.Text, "HH:mm"),
                BabyWeight = babyWeightEditText.Text
            } : null;
            // Exactly one of babyDetails and weddingDetails is non-null, and the pool thread
            // branches on babyDetails alone.
            var weddingDetails = greetingCardType == GreetingCardType.BabyCard ? null : new WeddingDetails
            {
                HerName = herNameEditText.Text,
                HisName = hisNameEditText.Text,
                DateMarried = ParseDate(dateMarriedEditText.Text, "dd/MM/yyyy")
            };

            // The indicator is hidden on every way out: the login hand-off, success and error.
            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var greetingCardService = App.Container.Resolve<GreetingCardService>();

                        // The card order is started once; a second try after sign-in reuses it.
                        if (orderId == -1)
                        {
                            // While orderId is -1 the order is created from the device name,
                            // country code and template. The details below are added on every run,
                            // both before and after sign-in.
                            orderId = greetingCardService.SaveInitalGreetingCard(DeviceHelper.GetDeviceName(this), GetCountryCode(), templateId).Id;
                        }

                        if (babyDetails != null)
                            greetingCardService.AddBabyDetails(babyDetails, orderId);
                        else
                            greetingCardService.AddWeddingDetails(weddingDetails, orderId);

                        // Checked only after the details have been added to the order, so they are
                        // already there when the login screen returns.
                        var customer = App.Container.Resolve<CustomerService>().GetCustomer();
                        if (customer == null)
                        {
                            RunOnUiThread(() =>
                            {
                                HideLoading(loading);
                                var loginIntent = new Intent(this, typeof(LoginActivity));
                                loginIntent.PutExtra("orderId", orderId);
                                StartActivityForResult(loginIntent, SignInRequestCode);
                            });
                            // Returning here skips the template work; the save resumes from
                            // OnActivityResult once sign-in succeeds.
                            return;
                        }

                        // The details fill the texts of every page of the template, saved as one card.
                        var template = await greetingCardService.GetTemplate(templateId, customer);
                        var greetingCardPage = new GreetingCardPageViewModel();
                        // Pages are handled in DisplaySequence order. Each one is fetched in full
                        // before its texts are filled into the single page model greetingCardPage.
                        foreach (var page in template.TemplatePages.OrderBy(x => x.DisplaySequence))
                        {
                            var templatePage = await greetingCardService.GetTemplatePage(page.TemplatePageId, customer);
                            if (babyDetails != null)
                                greetingCardService.AssignBabyDetailsToCard(templatePage, greetingCardPage, orderId);
                            else
                                greetingCardService.AssignWeddingDetailsToCard(templatePage, greetingCardPage, orderId);
                        }

                        // One save sends the filled page model for this customer and order.
                        await greetingCardService.SaveGreetingCard(greetingCardPage, customer, orderId);
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        var intent = new Intent(this, typeof(GreetingCardOrderReviewActivity));
                        intent.PutExtra("orderId", orderId);
                        // Request code 0 is not matched in OnActivityResult, so the review's
                        // result does not restart the save.
                        StartActivityForResult(intent, 0);
                    });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Card Details", ex.Message);
                    });
                }
            });
        }
    }
}
