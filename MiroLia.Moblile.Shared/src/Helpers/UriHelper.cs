/*
 * Splits a URI's query into a name-to-value dictionary, percent-unescaping both names and values
 * but turning + into a space in values only.
 */
using System;
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Helpers
{
    public static class UriHelper
    {
        /// <summary>
        /// The query string's parameters, unescaped; a repeated name keeps its last value.
        /// </summary>
        public static Dictionary<string, string> DecodeQueryParameters(Uri uri)
        {
            var result = new Dictionary<string, string>();
            foreach (var part in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                // The limit of 2 keeps any later '=' in the value, so "x=a=b" gives x the value
                // "a=b".
                var pair = part.Split('=', 2);
                result[Uri.UnescapeDataString(pair[0])] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : "";
            }
            return result;
        }
    }
}
