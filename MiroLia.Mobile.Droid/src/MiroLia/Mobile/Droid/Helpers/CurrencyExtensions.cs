using System.Globalization;

namespace MiroLia.Mobile.Droid.Helpers
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// Pounds for GB, euro for every other country, two decimals: 12.5M gives "€12.50", -0.07M "-€0.07".
        /// </summary>
        public static string ToCurrencyString(this decimal value, string countryCode)
        {
            var symbol = countryCode?.ToUpper() == "GB" ? "£" : "€";
            return (value < 0 ? "-" : "") + symbol + System.Math.Abs(value).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
