/*
 * Newtonsoft.Json mapping for item category records, with ItemCategoryResponse typing an
 * OdataResponse to ItemCategoryDto.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;


public class ItemCategoryResponse : OdataResponse<ItemCategoryDto>
{
}

public class ItemCategoryDto
{
    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    /// <summary>
    /// Non-nullable, so a JSON null here makes Newtonsoft throw during deserialization.
    /// </summary>
    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }

    [JsonProperty("parentCategory")]
    public string ParentCategory { get; set; }
}
