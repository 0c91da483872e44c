/*
 * Newtonsoft.Json mapping for item records, each able to carry its variants and references inline
 * as nested ItemVariantDto and ItemReferenceDto lists. The blocked flags and timestamps are value
 * types, so they fall back to false and DateTime.MinValue when the key is absent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Models;

public class ItemResponse : OdataResponse<ItemDto>
{
}

public class ItemDto
{
    [JsonProperty("systemId")]
    public string SystemId { get; set; }

    [JsonProperty("no")]
    public string No { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("itemCategoryCode")]
    public string ItemCategoryCode { get; set; }

    [JsonProperty("blocked")]
    public bool Blocked { get; set; }

    [JsonProperty("salesBlocked")]
    public bool SalesBlocked { get; set; }

    [JsonProperty("vATProdPostingGroup")]
    public string VATProdPostingGroup { get; set; }

    [JsonProperty("unitOfMeasure")]
    public string UnitOfMeasure { get; set; }

    [JsonProperty("gTIN")]
    public string GTIN { get; set; }

    [JsonProperty("systemCreatedAt")]
    public DateTime SystemCreatedAt { get; set; }

    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }

    /// <summary>
    /// NullValueHandling.Ignore skips a JSON null, so the list stays null when the key is missing
    /// or null; callers must null-check before iterating.
    /// </summary>
    [JsonProperty("itemVariants", NullValueHandling = NullValueHandling.Ignore)]
    public List<ItemVariantDto> ItemVariants { get; set; }

    [JsonProperty("itemReferences", NullValueHandling = NullValueHandling.Ignore)]
    public List<ItemReferenceDto> ItemReferences { get; set; }
}
