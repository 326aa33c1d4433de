namespace MiroLia.Moblile.Shared.Entities
{
    /// <summary>
    /// The ship-to address kept on the device; Id is the LiteDB key.
    /// </summary>
    public class Address
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string CityTown { get; set; }
        public string County { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }
    }
}
