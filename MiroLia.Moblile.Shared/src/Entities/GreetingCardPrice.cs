/*
 * Holds a greeting card price and shipping cost for a given quantity, keyed by
 * GreetingCardPriceId.
 */
namespace MiroLia.Moblile.Shared.Entities
{
    public class GreetingCardPrice
    {
        public int GreetingCardPriceId { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Shipping { get; set; }
    }
}
