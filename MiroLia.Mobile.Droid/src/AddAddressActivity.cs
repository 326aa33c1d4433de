/*
 * Prefills a seven-field shipping form and saves what the user enters. On start, a pool thread
 * asks the customer service for a stored address; when there is none it builds one from the
 * customer's profile, and only then moves back to the UI thread to fill the fields. Saving reads
 * the fields on the UI thread and sends a new address from a pool thread. On success it either
 * closes with Result.Ok, when the launching intent set returnResult, or opens the upload screen.
 * Each background step shows a loading indicator first and hides it inside its UI-thread callback,
 * on success or on error.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Collects the shipping address and, once it is saved, moves on to the upload screen (or,
    /// started with the extra returnResult, returns Result.Ok to its caller).
    /// </summary>
    [Activity(Label = "Ship To Address", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddAddressActivity : BaseActivity
    {
        private EditText shipToEditTxt;
        private EditText addressLine1EditText;
        private EditText addressLine2EditText;
        private EditText cityTownEditText;
        private EditText countyEditText;
        private EditText postCodeEditText;
        private EditText countryEditText;
        private Button saveButton;
        /// <summary>
        /// Set on the worker thread during the lookup in OnCreate; it supplies the fallback address
        /// when no stored one exists.
        /// </summary>
        private Customer customer;

        protected override int LayoutResource => Resource.Layout.activity_add_address;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            shipToEditTxt = FindViewById<EditText>(Resource.Id.ship_to_address_line);
            addressLine1EditText = FindViewById<EditText>(Resource.Id.ship_address_line1_edit_text);
            addressLine2EditText = FindViewById<EditText>(Resource.Id.ship_address_line2_edit_text);
            cityTownEditText = FindViewById<EditText>(Resource.Id.ship_city_edit_text);
            countyEditText = FindViewById<EditText>(Resource.Id.ship_county_edit_text);
            postCodeEditText = FindViewById<EditText>(Resource.Id.ship_postcode_edit_text);
            countryEditText = FindViewById<EditText>(Resource.Id.ship_country_edit_text);
            saveButton = FindViewById<Button>(Resource.Id.save_button);

            saveButton.Click += SaveButton_Click;

            // The loading indicator is hidden only inside the UI callbacks below (the form's or
            // the error's), so it stays up until the lookup finishes or fails.
            var loading = ShowLoading();
            // The service calls run off the UI thread, and every later view update goes through
            // RunOnUiThread because Android views may only be touched from the UI thread.
            System.Threading.ThreadPool.QueueUserWorkItem(e =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();
                        customer = customerService.GetCustomer();
                        var address = customerService.GetAddress();
                        // No saved address yet, so the form is seeded from the customer profile
                        // and the user edits it rather than retyping it.
                        if (address == null)
                        {
                            // Country comes from the device's country code, not the profile: "GB"
                            // gives "United Kingdom" and any other code, such as "IE" or "FR",
                            // gives "Ireland". PhoneNumber and CountryCode are set on this object,
                            // but no field on the form displays them.
                            address = new Address()
                            {
                                Name = customer.Name,
                                AddressLine1 = customer.AddressLine1,
                                AddressLine2 = customer.AddressLine2,
                                CityTown = customer.CityTown,
                                Country = GetCountryCode() == "GB" ? "United Kingdom" : "Ireland",
                                Postcode = customer.PostCode,
                                County = customer.County,
                                PhoneNumber = customer.PhoneNumber,
                                CountryCode = customer.CountryCode
                            };
                        }

                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            shipToEditTxt.Text = address.Name;
                            addressLine1EditText.Text = address.AddressLine1;
                            addressLine2EditText.Text = address.AddressLine2;
                            cityTownEditText.Text = address.CityTown;
                            countyEditText.Text = address.County;
                            postCodeEditText.Text = address.Postcode;
                            countryEditText.Text = address.Country;
                        });
                    }
                }
                catch (Exception ex)
                {
                    // An exception thrown by the lookup or by building the fallback ends up here
                    // and is shown as a dialog with the exception's message.
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Opps!", ex.Message);
                    });
                }
            });


        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            var loading = ShowLoading();

            // Text is read here on the UI thread, before the work is queued, so the worker never
            // touches the EditTexts; only the seven visible fields are set.
            var address = new Address();
            address.Name = shipToEditTxt.Text;
            address.AddressLine1 = addressLine1EditText.Text;
            address.AddressLine2 = addressLine2EditText.Text;
            address.CityTown = cityTownEditText.Text;
            address.County = countyEditText.Text;
            address.Postcode = postCodeEditText.Text;
            address.Country = countryEditText.Text;

            System.Threading.ThreadPool.QueueUserWorkItem(ev =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();

                        customerService.AddAddress(address);

                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // A caller that wants the address back starts this screen with
                            // returnResult set to true; it gets Result.Ok and this screen closes.
                            // Without the extra, the flow moves on to UploadActivity with request
                            // code 0, and this screen stays on the back stack.
                            if (Intent.GetBooleanExtra("returnResult", false))
                            {
                                SetResult(Result.Ok);
                                Finish();
                                return;
                            }
                            var intent = new Intent(this, typeof(UploadActivity));
                            StartActivityForResult(intent, 0);
                        });
                    }
                }
                catch (Exception ex)
                {
                    // A failed save leaves the form as typed, so the user can correct it and press
                    // save again.
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Opps!", ex.Message);
                    });
                }
            });
        }
    }
}
