namespace MiroLia.Moblile.Shared.Entities
{
    /// <summary>
    /// The signed-in customer; Id is the LiteDB key, CustomerId the shop's own id.
    /// </summary>
    public class Customer
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public string Name { get; set; }
        public string EmailAdddress { get; set; }
        public string Password { get; set; }
        public string CountryCode { get; set; }
        public string CurrencyCode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string CityTown { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public string PhoneNumber { get; set; }
    }
}
