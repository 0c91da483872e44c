// Stands for the ShopifySharp client library (not served by any registry): inventory levels and locations (inventory_levels.json, locations.json).
using ShopifySharp.Filters;
using ShopifySharp.Lists;

namespace ShopifySharp
{
    public class InventoryLevelService : ShopifyService
    {
        public InventoryLevelService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ListResult<InventoryLevel>> ListAsync(ListFilter<InventoryLevel> filter) =>
            GetListAsync<InventoryLevel>("inventory_levels", "inventory_levels", filter?.ToQuery());

        /// <summary>
        /// Sets the available quantity of the level's item at its location (body {location_id, inventory_item_id, available}).
        /// </summary>
        public Task<InventoryLevel> SetAsync(InventoryLevel inventoryLevel) =>
            SendItemAsync<InventoryLevel>(HttpMethod.Post, "inventory_levels/set", null, inventoryLevel, "inventory_level");
    }

    public class LocationService : ShopifyService
    {
        public LocationService(string shopUrl, string accessToken) : base(shopUrl, accessToken) { }

        public Task<ListResult<Location>> ListAsync(ListFilter<Location> filter = null) =>
            GetListAsync<Location>("locations", "locations", filter?.ToQuery());
    }

    public class InventoryLevel
    {
        public long? InventoryItemId { get; set; }
        public long? LocationId { get; set; }
        public long? Available { get; set; }
    }

    public class Location
    {
        public long? Id { get; set; }
    }
}
