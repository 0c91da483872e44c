/*
 * System.Text.Json payload for a cash receipt journal run: one CashRcptJournalExport holds the run
 * stamp and number plus detail entries, each with its own payment lines and VAT summaries. Lists
 * start empty and strings start empty, except DocumentType, so a newly built export serializes
 * without null strings or lists. RunNo and entryNo are repeated at each level; nothing here keeps
 * those copies equal, so the code that builds the export must set them consistently.
 */
using System.Text.Json.Serialization;

namespace CyreFen.Connectors.BusinessCentral.TaldaTor___BusinessCentral.Models;

public class CashRcptJournalExport
{
    [JsonPropertyName("runDateTime")]
    public DateTime RunDateTime { get; set; }

    [JsonPropertyName("cashRcptJournalDetail")]
    public List<CashRcptJournalDetail> CashRcptJournalDetail { get; set; } = new();

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;
}

public class CashRcptJournalDetail
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("shopCashCode")]
    public string ShopCashCode { get; set; } = string.Empty;

    [JsonPropertyName("shopCode")]
    public string ShopCode { get; set; } = string.Empty;

    [JsonPropertyName("documentDateTime")]
    public DateTime DocumentDateTime { get; set; } 

    /// <summary>
    /// Starts as Payment, so it is written with that value unless the caller overrides it; on
    /// deserialization, an absent key also keeps Payment.
    /// </summary>
    [JsonPropertyName("documentType")]
    public string DocumentType { get; set; } = "Payment";

    [JsonPropertyName("documentNo")]
    public string DocumentNo { get; set; } = string.Empty;

    [JsonPropertyName("currencyCode")]
    public string CurrencyCode { get; set; } = string.Empty;

    /// <summary>
    /// Gross and net totals are stored as given; nothing here derives them from PaymentLines or
    /// VatSummaries.
    /// </summary>
    [JsonPropertyName("grossAmountInclVAT")]
    public decimal GrossAmountInclVAT { get; set; }

    [JsonPropertyName("netAmountInclVAT")]
    public decimal NetAmountInclVAT { get; set; }

    [JsonPropertyName("paymentLines")]
    public List<PaymentLine> PaymentLines { get; set; } = new();

    [JsonPropertyName("vatSummaries")]
    public List<VatSummary> VatSummaries { get; set; } = new();
}

public class PaymentLine
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("lineNo")]
    public int LineNo { get; set; }

    [JsonPropertyName("notes")]
    public string Notes { get; set; } = string.Empty;

    [JsonPropertyName("paymentMethodCode")]
    public string PaymentMethodCode { get; set; } = string.Empty;

    [JsonPropertyName("amountInclVAT")]
    public decimal AmountInclVAT { get; set; }
}

public class VatSummary
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("lineNo")]
    public int LineNo { get; set; }

    [JsonPropertyName("vatBase")]
    public decimal VatBase { get; set; }

    [JsonPropertyName("vatIdentifier")]
    public string VatIdentifier { get; set; } = string.Empty;

    [JsonPropertyName("vatPercentage")]
    public decimal VatPercentage { get; set; }
}
