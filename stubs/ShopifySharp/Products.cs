// Stands for the ShopifySharp client library (not served by any registry): products, their variants and images (products.json, variants.json).
using ShopifySharp.Filters;
using ShopifySharp.Lists;

namespace ShopifySharp
{
    public class ProductService : ShopifyService
    {
        public ProductService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<Product> GetAsync(long productId) => GetItemAsync<Product>($"products/{productId}", "product");

        public Task<ListResult<Product>> ListAsync(ListFilter<Product> filter) => GetListAsync<Product>("products", "products", filter?.ToQuery());

        public Task<Product> CreateAsync(Product product) =>
            SendItemAsync<Product>(HttpMethod.Post, "products", "product", product, "product");

        public Task<Product> UpdateAsync(long productId, Product product) =>
            SendItemAsync<Product>(HttpMethod.Put, $"products/{productId}", "product", product, "product");
    }

    public class ProductVariantService : ShopifyService
    {
        public ProductVariantService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ProductVariant> GetAsync(long variantId) => GetItemAsync<ProductVariant>($"variants/{variantId}", "variant");
    }

    public class ProductImageService : ShopifyService
    {
        public ProductImageService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ProductImage> CreateAsync(long productId, ProductImage image) =>
            SendItemAsync<ProductImage>(HttpMethod.Post, $"products/{productId}/images", "image", image, "image");
    }

    /// <summary>
    /// Product keeps only some fields of the ShopifySharp class, which also has Vendor, Handle and
    /// Tags among others.
    /// </summary>
    public class Product
    {
        public long? Id { get; set; }
        public string Title { get; set; }
        public string BodyHtml { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? PublishedAt { get; set; }
        public IEnumerable<ProductOption> Options { get; set; }
        public IEnumerable<ProductVariant> Variants { get; set; }
    }

    public class ProductOption
    {
        public string Name { get; set; }
    }

    public class ProductVariant
    {
        public long? Id { get; set; }
        public string Title { get; set; }
        public string Barcode { get; set; }
        public string SKU { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public decimal? Price { get; set; }
        public long? InventoryItemId { get; set; }
    }

    /// <summary>
    /// ProductImage lacks the Id, ProductId and Alt properties of the library's image class.
    /// </summary>
    public class ProductImage
    {
        public int? Position { get; set; }
        public string Src { get; set; }
    }
}
