// Stands for the ShopifySharp client library (not served by any registry): orders (orders.json).
using ShopifySharp.Filters;
using ShopifySharp.Lists;

namespace ShopifySharp
{
    public class OrderService : ShopifyService
    {
        public OrderService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<Order> GetAsync(long orderId) => GetItemAsync<Order>($"orders/{orderId}", "order");

        public Task<ListResult<Order>> ListAsync(ListFilter<Order> filter) => GetListAsync<Order>("orders", "orders", filter?.ToQuery());
    }

    /// <summary>
    /// This stub has only these properties. ShopifySharp's Order carries many more, such as Email
    /// and FinancialStatus, and those are not read here.
    /// </summary>
    public class Order
    {
        public long? Id { get; set; }
        public long? OrderNumber { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public Customer Customer { get; set; }
        public string Currency { get; set; }
        public string Note { get; set; }
        public decimal? TotalLineItemsPrice { get; set; }
        public decimal? CurrentTotalDiscounts { get; set; }
        public decimal? CurrentSubtotalPrice { get; set; }
        public Address ShippingAddress { get; set; }
        public IEnumerable<LineItem> LineItems { get; set; }
        public IEnumerable<Fulfillment> Fulfillments { get; set; }
        public IEnumerable<Refund> Refunds { get; set; }
    }

    public class LineItem
    {
        public long? Id { get; set; }
        public long? VariantId { get; set; }
        public string Name { get; set; }
        public int? Quantity { get; set; }
        public decimal? Price { get; set; }
        public IEnumerable<TaxLine> TaxLines { get; set; }
        public IEnumerable<DiscountAllocation> DiscountAllocations { get; set; }
    }

    public class TaxLine
    {
        public decimal? Rate { get; set; }
        public decimal? Price { get; set; }
    }

    public class DiscountAllocation
    {
        public string Amount { get; set; }
    }

    public class Fulfillment
    {
        public long? Id { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public IEnumerable<LineItem> LineItems { get; set; }
    }

    public class Refund
    {
        public long? Id { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public IEnumerable<RefundLineItem> RefundLineItems { get; set; }
    }

    public class RefundLineItem
    {
        public LineItem LineItem { get; set; }
        public int? Quantity { get; set; }
    }
}
