using System.Collections.Generic;
using System.Linq;

namespace MiroLia.Moblile.Shared.Entities
{
    /// <summary>
    /// The shop's settings for a country: print prices by quantity band and the product pricing
    /// that tells which categories are on sale where. Kept in LiteDB "appsettings".
    /// </summary>
    public class AppSettings
    {
        public IList<PhotoPrintPrice> PhotoPrintPrices { get; set; } = new List<PhotoPrintPrice>();
        public IList<Pricing> Pricings { get; set; } = new List<Pricing>();

        public IList<ProductCategory> GetEnabledProductCategories(string countryCode)
        {
            return Pricings.Where(x => x.Enabled && x.CountryCode == countryCode).Select(x => x.ProductCategory).Distinct().ToList();
        }

        /// <summary>
        /// The unit price of the band the quantity falls in, times the quantity; 0 when no band fits.
        /// </summary>
        public decimal GetPrintCost(string size, int quantity)
        {
            var band = PhotoPrintPrices.FirstOrDefault(x => x.PrintSizeCode == size && x.MinQuantityThreshold <= quantity && quantity <= x.MaxQuantityThreshold);
            return band == null ? 0 : band.Price * quantity;
        }

        public int GetProductId(string size)
        {
            return PhotoPrintPrices.First(x => x.PrintSizeCode == size).Id;
        }

        public string GetProductName(string size)
        {
            return PhotoPrintPrices.First(x => x.PrintSizeCode == size).Name;
        }
    }
}
