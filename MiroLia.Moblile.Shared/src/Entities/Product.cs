namespace MiroLia.Moblile.Shared.Entities
{
    /// <summary>
    /// The product a coupon is limited to.
    /// </summary>
    public class Product
    {
        public int ProductId { get; set; }
        public string Name { get; set; }
    }
}
