/*
 * Newtonsoft.Json mapping for item reference records, read alone via ItemReferenceResponse or
 * nested in ItemDto's itemReferences list.
 */
using Newtonsoft.Json;

namespace CyreFen.Connectors.BusinessCentral.Models;


public class ItemReferenceResponse : OdataResponse<ItemReferenceDto>
{
}

public class ItemReferenceDto
{
    [JsonProperty("systemId")]
    public string SystemId { get; set; }

    [JsonProperty("itemNo")]
    public string ItemNo { get; set; }

    [JsonProperty("referenceType")]
    public string ReferenceType { get; set; }

    [JsonProperty("variantCode")]
    public string VariantCode { get; set; }

    /// <summary>
    /// The JSON key reference maps here; renaming the property leaves the wire name unchanged.
    /// </summary>
    [JsonProperty("reference")]
    public string Reference { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("unitOfMeasure")]
    public string UnitOfMeasure { get; set; }
}
