/*
 * Newtonsoft.Json mapping for item variant records, read on their own through ItemVariantResponse
 * or nested inside ItemDto's itemVariants list.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;


public class ItemVariantResponse : OdataResponse<ItemVariantDto>
{
}

public class ItemVariantDto
{
    /// <summary>
    /// Kept as a string, unlike the Guid SystemId on categories, so any text value deserializes.
    /// </summary>
    [JsonProperty("systemId")]
    public string SystemId { get; set; }

    [JsonProperty("itemNo")]
    public string ItemNo { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("blocked")]
    public bool Blocked { get; set; }

    [JsonProperty("salesBlocked")]
    public bool SalesBlocked { get; set; }

    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }
}
