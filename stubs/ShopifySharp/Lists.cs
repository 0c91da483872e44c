// Stands for the ShopifySharp client library (not served by any registry): one page of a list call, and the filters of list and search calls.
using System.Globalization;
using ShopifySharp.Filters;

namespace ShopifySharp.Lists
{
    /// <summary>
    /// One page of a list call. The next page, when the answer's Link header names one, is asked for with GetNextPageFilter.
    /// </summary>
    public class ListResult<T>
    {
        private readonly string _nextPageInfo;

        internal ListResult(IEnumerable<T> items, string nextPageInfo)
        {
            Items = items;
            _nextPageInfo = nextPageInfo;
        }

        public IEnumerable<T> Items { get; }

        public bool HasNextPage => _nextPageInfo != null;

        /// <summary>
        /// The filter of the next page (null on the last page); a page filter takes only limit and fields besides the page.
        /// </summary>
        public ListFilter<T> GetNextPageFilter(int? limit = null, string fields = null)
        {
            return HasNextPage ? new ListFilter<T> { PageInfo = _nextPageInfo, Limit = limit, Fields = fields } : null;
        }
    }
}

namespace ShopifySharp.Filters
{
    /// <summary>
    /// Query parameters of a list call: page_info, limit, fields.
    /// </summary>
    public class ListFilter<T>
    {
        internal string PageInfo { get; set; }
        public int? Limit { get; set; }
        public string Fields { get; set; }

        internal virtual IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            if (PageInfo != null) yield return new("page_info", PageInfo);
            if (Limit != null) yield return new("limit", Limit.Value.ToString(CultureInfo.InvariantCulture));
            if (Fields != null) yield return new("fields", Fields);
        }
    }

    public class OrderListFilter : ListFilter<Order>
    {
        public DateTimeOffset? CreatedAtMin { get; set; }
        public string Status { get; set; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            foreach (var p in base.ToQuery()) yield return p;
            if (CreatedAtMin != null) yield return new("created_at_min", CreatedAtMin.Value.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture));
            if (Status != null) yield return new("status", Status);
        }
    }

    public class ProductListFilter : ListFilter<Product>
    {
        public string Status { get; set; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            foreach (var p in base.ToQuery()) yield return p;
            if (Status != null) yield return new("status", Status);
        }
    }

    public class InventoryLevelListFilter : ListFilter<InventoryLevel>
    {
        public IEnumerable<long> InventoryItemIds { get; set; }
        public IEnumerable<long> LocationIds { get; set; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            foreach (var p in base.ToQuery()) yield return p;
            if (InventoryItemIds != null) yield return new("inventory_item_ids", string.Join(",", InventoryItemIds));
            if (LocationIds != null) yield return new("location_ids", string.Join(",", LocationIds));
        }
    }

    /// <summary>
    /// Search query, e.g. "email:=='a@b.c'" or "updated_at:>'2024-03-05T14:30:00+01:00'".
    /// </summary>
    public class CustomerSearchListFilter
    {
        public string Query { get; set; }

        internal IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            if (Query != null) yield return new("query", Query);
        }
    }

    public class GiftCardSearchFilter
    {
        public string Query { get; set; }

        internal IEnumerable<KeyValuePair<string, string>> ToQuery()
        {
            if (Query != null) yield return new("query", Query);
        }
    }
}
