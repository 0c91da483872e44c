/*
 * System.Text.Json payload for a daily ticket summary run: TicketPerDayExport holds the run stamp,
 * the run number and TicketPerDayDetail rows with a receipt count and totals. The list and strings
 * start empty, so a new export serializes without nulls.
 */
using System.Text.Json.Serialization;

namespace CyreFen.Connectors.BusinessCentral.TaldaTor___BusinessCentral.Models;
public class TicketPerDayExport
{
    [JsonPropertyName("runDateTime")]
    public DateTime RunDateTime { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("ticketPerDayDetail")]
    public List<TicketPerDayDetail> TicketPerDayDetail { get; set; } = new();
}

public class TicketPerDayDetail
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("shopCashCode")]
    public string ShopCashCode { get; set; } = string.Empty;

    [JsonPropertyName("shopCode")]
    public string ShopCode { get; set; } = string.Empty;

    [JsonPropertyName("summaryDateTime")]
    public DateTime SummaryDateTime { get; set; }

    /// <summary>
    /// A string, so the receipt count is written as JSON text, and System.Text.Json rejects a JSON
    /// number here by default.
    /// </summary>
    [JsonPropertyName("totNoOfReceipts")]
    public string TotNoOfReceipts { get; set; } = string.Empty;

    [JsonPropertyName("totAmtInclVATReturns")]
    public decimal TotAmtInclVATReturns { get; set; }

    [JsonPropertyName("totAmtInclVATSales")]
    public decimal TotAmtInclVATSales { get; set; }

    /// <summary>
    /// Stored as given; nothing here derives it from sales, returns and voids.
    /// </summary>
    [JsonPropertyName("totAmtInclVATTotal")]
    public decimal TotAmtInclVATTotal { get; set; }

    [JsonPropertyName("totAmtInclVATVoids")]
    public decimal TotAmtInclVATVoids { get; set; }
}
