// Stand-in for Android.Net.Uri: an immutable URI reference parsed from its string.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        readonly System.Uri uri;

        Uri(string s) { text = s; System.Uri.TryCreate(s, UriKind.Absolute, out uri); }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri WithAppendedPath(Uri baseUri, string segment) => new Uri(baseUri.text.TrimEnd('/') + "/" + segment);

        /// <summary>
        /// System.Uri lowercases the scheme of an absolute URI, while Android's getScheme keeps it
        /// as written.
        /// </summary>
        public string Scheme => uri?.Scheme ?? (text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null);
        public string Host => uri?.Host;
        public string Path => uri != null ? System.Uri.UnescapeDataString(uri.AbsolutePath) : text.Split('?')[0];
        public IList<string> PathSegments => Path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();

        IEnumerable<KeyValuePair<string, string>> Pairs()
        {
            var q = text.IndexOf('?') < 0 ? "" : text.Substring(text.IndexOf('?') + 1).Split('#')[0];
            foreach (var p in q.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var i = p.IndexOf('=');
                string d(string s) => System.Uri.UnescapeDataString(s.Replace('+', ' '));
                yield return new KeyValuePair<string, string>(d(i < 0 ? p : p.Substring(0, i)), i < 0 ? "" : d(p.Substring(i + 1)));
            }
        }

        public string GetQueryParameter(string key) => Pairs().Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();
        public ICollection<string> QueryParameterNames => Pairs().Select(p => p.Key).Distinct().ToList();

        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}
