namespace SydaBex.Models
{
    /// <summary>
    /// Delivery address of an order, taken from its alternative address or from the contact.
    /// </summary>
    public class DeliveryAddressDTO
    {
        public int DeliveryAddressId { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string ContactEmail { get; set; }
        public string Phone { get; set; }
        public string DeliveryStoreCode { get; set; }
        public string CountryCode { get; set; }
        public string RegionCode { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string StreetName { get; set; }
        public string StreetNumber { get; set; }
        public string ApartmentNumber { get; set; }
    }
}
