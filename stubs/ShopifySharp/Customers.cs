// Stands for the ShopifySharp client library (not served by any registry): customers, their addresses and metafields (customers.json, metafields.json).
using ShopifySharp.Filters;
using ShopifySharp.Lists;

namespace ShopifySharp
{
    public class CustomerService : ShopifyService
    {
        public CustomerService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<Customer> GetAsync(long customerId) => GetItemAsync<Customer>($"customers/{customerId}", "customer");

        public Task<ListResult<Customer>> SearchAsync(CustomerSearchListFilter filter) => GetListAsync<Customer>("customers/search", "customers", filter?.ToQuery());

        public Task<ListResult<Customer>> SearchAsync(ListFilter<Customer> filter) => GetListAsync<Customer>("customers/search", "customers", filter?.ToQuery());

        public Task<Customer> UpdateAsync(long customerId, Customer customer) =>
            SendItemAsync<Customer>(HttpMethod.Put, $"customers/{customerId}", "customer", customer, "customer");
    }

    public class CustomerAddressService : ShopifyService
    {
        public CustomerAddressService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<Address> UpdateAsync(long customerId, long addressId, Address address) =>
            SendItemAsync<Address>(HttpMethod.Put, $"customers/{customerId}/addresses/{addressId}", "address", address, "customer_address");
    }

    /// <summary>
    /// Metafields of a resource, e.g. ("customers", 123) → customers/123/metafields.json.
    /// </summary>
    public class MetaFieldService : ShopifyService
    {
        public MetaFieldService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ListResult<MetaField>> ListAsync(long resourceId, string resourceType) =>
            GetListAsync<MetaField>($"{resourceType}/{resourceId}/metafields", "metafields");

        public Task<MetaField> CreateAsync(MetaField metafield, long resourceId, string resourceType) =>
            SendItemAsync<MetaField>(HttpMethod.Post, $"{resourceType}/{resourceId}/metafields", "metafield", metafield, "metafield");
    }

    /// <summary>
    /// This stub has only these properties. ShopifySharp's Customer carries many more, such as
    /// Tags, and those are not read or written here.
    /// </summary>
    public class Customer
    {
        public long? Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Note { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public Address DefaultAddress { get; set; }
        public IEnumerable<Address> Addresses { get; set; }
        public MarketingConsent SmsMarketingConsent { get; set; }
        public MarketingConsent EmailMarketingConsent { get; set; }
    }

    public class MarketingConsent
    {
        public string State { get; set; }
    }

    public class Address
    {
        public long? Id { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string ProvinceCode { get; set; }
        public string CountryCode { get; set; }
        public bool? Default { get; set; }
    }

    /// <summary>
    /// Value is the JSON value as read: text as string, a whole number as long, true/false as bool.
    /// </summary>
    public class MetaField
    {
        public string Namespace { get; set; }
        public string Key { get; set; }
        public object Value { get; set; }
        public string Type { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
