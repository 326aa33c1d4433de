// Stand-in for Android.Webkit.WebView and WebViewClient: pages fetched over HTTP on this machine.
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;

namespace Android.Webkit
{
    public interface IWebResourceRequest { Android.Net.Uri Url { get; } }

    class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// This has no effect here: pages are fetched as text and their scripts are stripped and
        /// never run, unlike Android's WebView.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : Android.Views.View
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        WebViewClient client = new WebViewClient();
        int loads;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Title { get; private set; }
        /// <summary>The page's text without its markup, as the device's screen shows it.</summary>
        public string PageText { get; private set; }

        public void SetWebViewClient(WebViewClient c) => client = c ?? new WebViewClient();

        public void LoadUrl(string url)
        {
            var load = ++loads;
            var ui = Context.Dev.Ui;
            System.Threading.Tasks.Task.Run(async () =>
            {
                string body = null, location = null, error = null;
                try
                {
                    using var resp = await http.GetAsync(url);
                    if ((int)resp.StatusCode >= 300 && (int)resp.StatusCode < 400 && resp.Headers.Location != null)
                        location = new Uri(new Uri(url), resp.Headers.Location).ToString();
                    else body = await resp.Content.ReadAsStringAsync();
                }
                catch (Exception e) { error = e.Message; }
                ui.Post(() =>
                {
                    if (load != loads) return;
                    if (location != null) { if (!client.ShouldOverrideUrlLoading(this, new WebResourceRequest(location))) LoadUrl(location); return; }
                    Url = url;
                    if (error != null) { Title = "Webpage not available"; PageText = "net::ERR " + error; }
                    else
                    {
                        Title = Regex.Match(body, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value.Trim();
                        var text = Regex.Replace(Regex.Replace(body, "<(script|style|title)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " ");
                        PageText = Regex.Replace(System.Net.WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
                    }
                    client.OnPageFinished(this, url);
                });
            });
        }

        /// <summary>Follows a link the user opens in the page: the client may take it over first.</summary>
        public void OpenLink(string url)
        {
            if (Url != null) url = new Uri(new Uri(Url), url).ToString();
            if (!client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url))) LoadUrl(url);
        }

        protected internal override string Describe() => Url == null ? "(blank)" : $"<{Url}> \"{Title}\" {(PageText?.Length > 300 ? PageText.Substring(0, 300) + "…" : PageText)}";
    }
}
