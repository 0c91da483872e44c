// Stands for the ShopifySharp client library (not served by any registry): gift cards and their adjustments (gift_cards.json).
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ShopifySharp.Filters;
using ShopifySharp.Lists;

namespace ShopifySharp
{
    public class GiftCardService : ShopifyService
    {
        public GiftCardService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ListResult<GiftCard>> ListAsync(ListFilter<GiftCard> filter = null) =>
            GetListAsync<GiftCard>("gift_cards", "gift_cards", filter?.ToQuery());

        public Task<ListResult<GiftCard>> SearchAsync(GiftCardSearchFilter filter) =>
            GetListAsync<GiftCard>("gift_cards/search", "gift_cards", filter?.ToQuery());

        public Task<ListResult<GiftCard>> SearchAsync(ListFilter<GiftCard> filter) =>
            GetListAsync<GiftCard>("gift_cards/search", "gift_cards", filter?.ToQuery());

        public Task<GiftCard> CreateAsync(GiftCard giftCard) =>
            SendItemAsync<GiftCard>(HttpMethod.Post, "gift_cards", "gift_card", giftCard, "gift_card");
    }

    public class GiftCardAdjustmentService : ShopifyService
    {
        public GiftCardAdjustmentService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public async Task<IEnumerable<GiftCardAdjustment>> ListAsync(long giftCardId) =>
            (await GetListAsync<GiftCardAdjustment>($"gift_cards/{giftCardId}/adjustments", "adjustments")).Items;

        public Task<GiftCardAdjustment> CreateAsync(long giftCardId, GiftCardAdjustment adjustment) =>
            SendItemAsync<GiftCardAdjustment>(HttpMethod.Post, $"gift_cards/{giftCardId}/adjustments", "adjustment", adjustment, "adjustment");
    }

    /// <summary>
    /// This stub has only these properties. ShopifySharp's GiftCard also carries fields such as
    /// Note and LastCharacters.
    /// </summary>
    public class GiftCard
    {
        public long? Id { get; set; }
        public string Code { get; set; }
        public decimal? InitialValue { get; set; }
        public decimal? Balance { get; set; }
        public string Currency { get; set; }
        public long? CustomerId { get; set; }
        public long? OrderId { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        [JsonConverter(typeof(DayConverter))]
        public DateTime? ExpiresOn { get; set; }
    }

    public class GiftCardAdjustment
    {
        public long? Id { get; set; }
        public decimal Amount { get; set; }
    }

    // expires_on is a day: "2024-12-31".
    internal sealed class DayConverter : IsoDateTimeConverter
    {
        public DayConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
