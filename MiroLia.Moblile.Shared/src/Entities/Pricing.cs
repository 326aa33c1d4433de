/*
 * Holds one price entry for a product category and size, with an optional compare price and
 * quantity threshold, an Enabled flag, and currency and country codes.
 */
namespace MiroLia.Moblile.Shared.Entities
{
    public class Pricing
    {
        public int PricingId { get; set; }
        public ProductCategory ProductCategory { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Size { get; set; }
        public decimal? Price { get; set; }
        public decimal? ComparePrice { get; set; }
        public int? QuantityThreshold { get; set; }
        public bool Enabled { get; set; }
        public string CurrencyCode { get; set; }
        public string CountryCode { get; set; }
    }
}
