using MiroLia.Moblile.Shared.Entities;

namespace MiroLia.Moblile.Shared.ViewModels
{
    /// <summary>
    /// One product line of the cart.
    /// </summary>
    public class CartItem
    {
        public int OrderId { get; set; }
        public ProductCategory ProductCategory { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal? Price { get; set; }
    }

    public class CartCheckoutViewModel
    {
        public decimal ProductCosts { get; set; }
        public decimal DeliveryCosts { get; set; }
        public decimal TotalCosts { get; set; }
        public decimal? DiscountCosts { get; set; }
    }

    /// <summary>
    /// A price of one size of a product category in a country.
    /// </summary>
    public class ProductPriceViewModel
    {
        public string Name { get; set; }
        public string Size { get; set; }
        public decimal Price { get; set; }
        public decimal ShippingPrice { get; set; }
    }
}
