/*
 * Signs a new customer up from four text fields. The click handler first checks that every field
 * is non-empty; if any is empty, it shows one dialog listing each missing field and stops.
 * Otherwise it builds a Customer whose country and currency come from the device's country code,
 * registers it on a pool thread, and closes the screen with Result.Ok.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = nameof(RegisterActivity), Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterActivity : BaseActivity
    {
        private EditText firstNameEditText;
        private EditText lastNameEditText;
        private EditText emailAddressEditText;
        private EditText passwordEditText;
        private Button signUpButton;

        protected override int LayoutResource => Resource.Layout.activity_register;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            firstNameEditText = FindViewById<EditText>(Resource.Id.first_name_edit_text);
            lastNameEditText = FindViewById<EditText>(Resource.Id.last_name_edit_text);
            emailAddressEditText = FindViewById<EditText>(Resource.Id.email_address_edit_text);
            passwordEditText = FindViewById<EditText>(Resource.Id.password_edit_text);
            signUpButton = FindViewById<Button>(Resource.Id.sign_up_button);
            signUpButton.Click += SignUpButton_Click;
        }

        private void SignUpButton_Click(object sender, EventArgs e)
        {
            // Stays null while all fields are filled; each missing field adds a line, so an empty
            // first name and password give "First name is required\nPassword is required".
            string validationMsg = null;
            if (string.IsNullOrEmpty(firstNameEditText.Text))
            {
                validationMsg = "First name is required\n";
            }

            if (string.IsNullOrEmpty(lastNameEditText.Text))
            {
                validationMsg = validationMsg + "Last name is required\n";
            }

            if (string.IsNullOrEmpty(emailAddressEditText.Text))
            {
                validationMsg = validationMsg + "Email address is required\n";
            }

            if (string.IsNullOrEmpty(passwordEditText.Text))
            {
                // This check comes last, so its message carries no trailing newline.
                validationMsg = validationMsg + "Password is required";
            }

            if (validationMsg != null)
            {
                ShowError("Missing Info", validationMsg);
                return;
            }

            string countryCode = GetCountryCode();
            // Name joins the first and last names with one space. Currency follows the country
            // code: "GB" maps to "GBP" and every other code to "EUR".
            var customer = new Customer()
            {
                Name = $"{firstNameEditText.Text} {lastNameEditText.Text}",
                EmailAdddress = emailAddressEditText.Text,
                Password = passwordEditText.Text,
                CountryCode = countryCode,
                CurrencyCode = countryCode == "GB" ? "GBP" : "EUR"
            };

            var loading = ShowLoading();
            System.Threading.ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();
                        await customerService.Register(customer);
                        // SetAppCenterUserId runs only after Register returns without throwing.
                        SetAppCenterUserId();
                        // On success the result is set and the screen is finished directly from
                        // the worker, with an empty intent carrying no extras. The loading
                        // indicator is hidden only on the error path, where the screen stays open
                        // for another attempt.
                        SetResult(Result.Ok, new Android.Content.Intent());
                        Finish();
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Oops!", ex.Message);
                    });
                }
            });
        }
    }
}
