using System.Globalization;

namespace MiroLia.Mobile.Droid.Helpers
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// Pounds for GB, euro for every other country, two decimals: 12.5M gives "€12.50".
        /// </summary>
        public static string ToCurrencyString(this decimal value, string countryCode)
        {
            var symbol = countryCode?.ToUpper() == "GB" ? "£" : "€";
            return symbol + value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
