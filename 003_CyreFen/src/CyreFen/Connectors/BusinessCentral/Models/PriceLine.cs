/*
 * Newtonsoft.Json mapping for price list lines read through PriceLineResponse. Money fields are
 * decimal, so amounts keep exact decimal digits rather than binary floating-point rounding.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;


public class PriceLineResponse : OdataResponse<PriceLineDto>
{
}

public class PriceLineDto
{
    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("priceListCode")]
    public string PriceListCode { get; set; }

    [JsonProperty("lineNo")]
    public int LineNo { get; set; }

    [JsonProperty("sourceType")]
    public string SourceType { get; set; }

    [JsonProperty("sourceNo")]
    public string SourceNo { get; set; }

    [JsonProperty("assetType")]
    public string AssetType { get; set; }

    [JsonProperty("assetNo")]
    public string AssetNo { get; set; }

    [JsonProperty("variantCode")]
    public string VariantCode { get; set; }

    [JsonProperty("priceType")]
    public string PriceType { get; set; }

    /// <summary>
    /// UnitPrice and LineDiscount are plain values; nothing here applies the discount or the VAT
    /// flag to the price.
    /// </summary>
    [JsonProperty("unitPrice")]
    public decimal UnitPrice { get; set; }

    [JsonProperty("lineDiscount")]
    public decimal LineDiscount { get; set; }

    /// <summary>
    /// Nullable, so a JSON null deserializes: StartingDate or EndingDate stays null instead of
    /// throwing, as the non-nullable SystemModifiedAt would.
    /// </summary>
    [JsonProperty("startingDate")]
    public DateTime? StartingDate { get; set; }

    [JsonProperty("endingDate")]
    public DateTime? EndingDate { get; set; }

    [JsonProperty("status")]
    public string Status { get; set; }

    /// <summary>
    /// Defaults to false when the key is absent, since bool is a value type.
    /// </summary>
    [JsonProperty("priceIncludesVAT")]
    public bool PriceIncludesVAT { get; set; }

    [JsonProperty("vATBusPostingGr")]
    public string VATBusPostingGr { get; set; }

    [JsonProperty("currencyCode")]
    public string CurrencyCode { get; set; }
    

    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }
}
