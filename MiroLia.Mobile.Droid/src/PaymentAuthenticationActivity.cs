/*
 * Shows a payment authentication page in a WebView and, once the page redirects to a
 * result-payment address, checks whether the named payment intent was paid. OnCreate wires two
 * callbacks into a nested WebViewClient subclass: CheckIntent, which the client calls with the
 * payment_intent query value, and PageLoaded, which hides the loading indicator. When the intent
 * is paid, the order is marked complete and PaymentConfirmedActivity opens. Otherwise
 * PaymentActivity opens again with a failedAuthentication flag and the order id.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared;
using MiroLia.Moblile.Shared.Helpers;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Payment Authentication", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentAuthenticationActivity : BaseActivity
    {
        private WebView webView;
        private WebViewClientClass webViewClientClass;
        private string redirectToUrl;

        protected override int LayoutResource => Resource.Layout.activity_payment_authentication;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The starting address comes from the redirectToUrl extra of the launching intent.
            redirectToUrl = Intent.GetStringExtra("redirectToUrl");

            webView = FindViewById<WebView>(Resource.Id.paymentWebView);

            webViewClientClass = new WebViewClientClass();
            webViewClientClass.CheckIntent = async (intentId) =>
            {
                var checkLoading = this.ShowLoading();

                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    // An orderId of -1 selects the current order from OrderService; any other
                    // value loads that greeting card order instead.
                    var order = orderId == -1 ? orderService.GetOrder() : App.Container.Resolve<GreetingCardService>().GetGreetingCardOrder(orderId);

                    var customerService = App.Container.Resolve<CustomerService>();
                    var customer = customerService.GetCustomer();

                    if (await orderService.IsIntentPaid(intentId, customer))
                    {
                       // FsOrderId is read with .Value, so a paid order must already carry it.
                       await orderService.SetOrderAsComplete(customer, order.FsOrderId.Value, order.Id);

                        var intent = new Intent(this, typeof(PaymentConfirmedActivity));
                        // In both branches the loading indicator is hidden just before the next
                        // activity starts.
                        HideLoading(checkLoading);
                        StartActivityForResult(intent, 0);
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(PaymentActivity));
                        intent.PutExtra("failedAuthentication", true);
                        intent.PutExtra("orderId", orderId);
                        HideLoading(checkLoading);
                        StartActivityForResult(intent, 0);
                    }
                }
            };

            // Shown before the first load and hidden by PageLoaded when a page finishes.
            var loading = this.ShowLoading();
            webViewClientClass.PageLoaded = () =>
            {
                HideLoading(loading);
            };

            // The client is attached before LoadUrl, so the first navigation already passes
            // through it.
            webView.SetWebViewClient(webViewClientClass);

            webView.LoadUrl(redirectToUrl);

            WebSettings webSettings = webView.Settings;
            webSettings.JavaScriptEnabled = true;
        }

        internal class WebViewClientClass : WebViewClient
        {
            public Action<string> CheckIntent { get; set; }
            public Action PageLoaded { get; set; }

            /// <summary>
            /// Returning true in every case means the WebView never navigates by itself:
            /// result-payment addresses are consumed here, and all other addresses are loaded
            /// explicitly through view.LoadUrl. For example, an address that contains
            /// result-payment and carries payment_intent=abc leads to CheckIntent("abc").
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                var url = request.Url.ToString();
                if (url is not null && url.Contains("result-payment"))
                {
                    var queryDict = UriHelper.DecodeQueryParameters(new Uri(url));

                    // A result address without payment_intent is consumed silently: nothing loads
                    // and no check runs.
                    if (queryDict.ContainsKey("payment_intent"))
                    {
                        var intentId = queryDict["payment_intent"];

                        CheckIntent(intentId);
                    }
                }
                else
                {
                    view.LoadUrl(request.Url.ToString());
                }
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Raised after every page that finishes, not only the first one.
                PageLoaded();
            }
        }
    }
}
