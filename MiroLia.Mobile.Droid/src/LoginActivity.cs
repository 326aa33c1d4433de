/*
 * Runs the sign-in screen. Sign-in reads the email and password, calls CustomerService.Login on a
 * thread-pool thread, then on the UI thread hides the spinner, sets the user id, reports
 * Result.FirstUser and finishes. Forgot-password opens a dialog with a new email box and sends its
 * text to CustomerService.ForgotPassword in the same way. The register button starts
 * RegisterActivity for a result, and an Ok result from it also ends this screen with FirstUser.
 * Background work reaches views only through RunOnUiThread, and each service is resolved from
 * App.Container inside a BeginLifetimeScope block.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "LoginActivity", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity
    {
        private Button signInBuuton;
        private Button noAccountButton;
        private Button forgotPasswordButton;
        EditText emailAddressEditText;
        EditText passwordEditText;
        EditText forgotEmailEditText;

        protected override int LayoutResource => Resource.Layout.activity_login;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.signInBuuton = FindViewById<Button>(Resource.Id.signInButton);
            this.noAccountButton = FindViewById<Button>(Resource.Id.signInNoAccountButton);
            this.forgotPasswordButton = FindViewById<Button>(Resource.Id.forgotPasswordButton);
            this.emailAddressEditText = FindViewById<EditText>(Resource.Id.loginEmailTextInputEditText);
            this.passwordEditText = FindViewById<EditText>(Resource.Id.loginPasswordTextInputEditText);

            this.noAccountButton.Click += NoAccountButton_Click;
            this.signInBuuton.Click += SignInBuuton_Click;
            this.forgotPasswordButton.Click += ForgotPasswordButton_Click;

        }

        /// <summary>
        /// A new EditText is made on each tap and kept in a field, so SubmitButton_Click reads
        /// whichever email box was created last.
        /// </summary>
        private void ForgotPasswordButton_Click(object sender, EventArgs e)
        {
            forgotEmailEditText = new EditText(this);
            forgotEmailEditText.Hint = "Enter email address";

            // The box fills the dialog's width and height, with 20-pixel margins on the left and
            // right.
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            lp.RightMargin = 20;
            lp.LeftMargin = 20;
            forgotEmailEditText.LayoutParameters = lp;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle("Retreive Password");
            // Tapping Submit closes the dialog, and SubmitButton_Click then reads the text that is
            // still held in forgotEmailEditText.
            builder.SetPositiveButton("Submit", SubmitButton_Click);
            builder.SetNegativeButton("CANCEL", CancelButton_Click);
            builder.SetView(forgotEmailEditText);
            builder.Show();
        }

        /// <summary>
        /// Left empty because the dialog closes itself when either button is pressed, so Cancel
        /// needs no action of its own.
        /// </summary>
        void CancelButton_Click(object sender, DialogClickEventArgs e)
        {

        }

        void SubmitButton_Click(object sender, DialogClickEventArgs e)
        {
            // The text is read here on the UI thread, before the work is queued, because the
            // background delegate must not touch the view.
            var emailAddress = forgotEmailEditText.Text;
            var loading = ShowLoading();
            ThreadPool.QueueUserWorkItem(async delegate (object state)
            {

                using (App.Container.BeginLifetimeScope())
                {
                    try
                    {
                        CustomerService customerService = App.Container.Resolve<CustomerService>();
                        await customerService.ForgotPassword(emailAddress);
                        this.RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // Success is shown through the same ShowError dialog, with an empty
                            // title and an informational message.
                            ShowError("", "Please check your inbox for instructions.");
                        });
                        
                    }
                    catch (Exception ex)
                    {
                        this.RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            // Any exception, whether from resolving the service or from
                            // ForgotPassword, is shown by its message after the spinner is
                            // removed.
                            ShowError("Error", ex.Message);
                        });
                    }

                }
            });
        }

        private void SignInBuuton_Click(object sender, EventArgs e)
        {
            var loading = ShowLoading();

            // Both fields are read on the UI thread before queuing, so the background delegate
            // only sees plain strings.
            var email = emailAddressEditText.Text;
            var password = passwordEditText.Text;

            ThreadPool.QueueUserWorkItem(async delegate (object state)
            {
                try
                {
                    using (App.Container.BeginLifetimeScope())
                    {
                        CustomerService customerService = App.Container.Resolve<CustomerService>();
                        var customer = await customerService.Login(email, password);
                        this.RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            SetAppCenterUserId();
                            // FirstUser with an empty Intent is the result this screen uses to
                            // report a signed-in user to its caller.
                            SetResult(Result.FirstUser, new Intent());
                            this.Finish();
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Failures in either resolving the service or Login end up here, so the
                    // spinner is hidden on both paths.
                    this.RunOnUiThread(() => {
                        HideLoading(loading);
                        ShowError("Oops!", ex.Message);
                    });
                }
            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // When RegisterActivity returns Ok, it is passed up as FirstUser, as if the user had
            // signed in here.
            if (resultCode == Result.Ok)
            {
                // An Ok result from RegisterActivity is passed up as FirstUser, as if the user had
                // signed in here.
                SetResult(Result.FirstUser, new Intent());
                this.Finish();
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void NoAccountButton_Click(object sender, EventArgs e)
        {
            var registerActivityIntent = new Intent(this, typeof(RegisterActivity));
            // Request code 0 is not checked in OnActivityResult, so any Ok child result finishes
            // this screen.
            this.StartActivityForResult(registerActivityIntent, 0);
        }
    }
}
