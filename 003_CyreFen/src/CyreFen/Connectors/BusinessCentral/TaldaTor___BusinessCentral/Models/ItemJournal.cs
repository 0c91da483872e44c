/*
 * System.Text.Json payload for an item journal run: ItemJournalExport holds the run stamp, the run
 * number and a flat list of ItemJournalDetail entries, each with item, quantity and amounts. Lists
 * and strings start empty, so a freshly built export serializes without nulls. These
 * JsonPropertyName attributes are read only by System.Text.Json; Newtonsoft.Json would use the
 * property names instead.
 */
using System.Text.Json.Serialization;

namespace CyreFen.Connectors.BusinessCentral.TaldaTor___BusinessCentral.Models;

public class ItemJournalExport
{
    [JsonPropertyName("runDateTime")]
    public DateTime RunDateTime { get; set; }

    [JsonPropertyName("itemJournalDetail")]
    public List<ItemJournalDetail> ItemJournalDetail { get; set; } = new();

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;
}

public class ItemJournalDetail
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("shopCashCode")]
    public string ShopCashCode { get; set; } = string.Empty;

    [JsonPropertyName("shopCode")]
    public string ShopCode { get; set; } = string.Empty;

    [JsonPropertyName("documentNo")]
    public string DocumentNo { get; set; } = string.Empty;

    [JsonPropertyName("documentDateTime")]
    public DateTime DocumentDateTime { get; set; } 

    [JsonPropertyName("itemNo")]
    public string ItemNo { get; set; } = string.Empty;

    /// <summary>
    /// Unlike DocumentType in the other exports, EntryType has no default and is sent empty unless
    /// set.
    /// </summary>
    [JsonPropertyName("entryType")]
    public string EntryType { get; set; } = string.Empty;

    [JsonPropertyName("referenceNo")]
    public string ReferenceNo { get; set; } = string.Empty;

    [JsonPropertyName("unitOfMeasureCode")]
    public string UnitOfMeasureCode { get; set; } = string.Empty;

    [JsonPropertyName("variantCode")]
    public string VariantCode { get; set; } = string.Empty;

    [JsonPropertyName("quantity")]
    public decimal Quantity { get; set; }

    /// <summary>
    /// The four amount fields are stored independently; nothing here computes one from another.
    /// </summary>
    [JsonPropertyName("discAmountExclVAT")]
    public decimal DiscAmountExclVAT { get; set; }

    [JsonPropertyName("discountAmount")]
    public decimal DiscountAmount { get; set; }

    [JsonPropertyName("netAmount")]
    public decimal NetAmount { get; set; }

    [JsonPropertyName("netAmountExclVAT")]
    public decimal NetAmountExclVAT { get; set; }
}
