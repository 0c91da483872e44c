/*
 * System.Text.Json payload for a sales invoice run: SalesInvoicesExport holds the run stamp, the
 * run number and invoice entries, and each SalesInvoiceDetail nests customer details and invoice
 * lines. Lists and strings start empty and DocumentType starts as Invoice, so a newly built export
 * serializes with no nulls. RunNo and entryNo repeat on the header, the customer rows and the
 * lines; nothing here ties those copies together.
 */
using System.Text.Json.Serialization;

namespace CyreFen.Connectors.BusinessCentral.TaldaTor___BusinessCentral.Models;

public class SalesInvoicesExport
{
    [JsonPropertyName("runDateTime")]
    public DateTime RunDateTime { get; set; }

    [JsonPropertyName("salesInvoicesDetail")]
    public List<SalesInvoiceDetail> SalesInvoicesDetail { get; set; } = new();

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;
}

public class SalesInvoiceDetail
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("shopCashCode")]
    public string ShopCashCode { get; set; } = string.Empty;

    [JsonPropertyName("shopCode")]
    public string ShopCode { get; set; } = string.Empty;

    /// <summary>
    /// Held as a DateTime, while DocumentDate and PostingDate below are strings written verbatim,
    /// so their format is whatever the caller puts in.
    /// </summary>
    [JsonPropertyName("documentDateTime")]
    public DateTime DocumentDateTime { get; set; }

    /// <summary>
    /// Starts as Invoice; on deserialization, an absent key keeps that value too.
    /// </summary>
    [JsonPropertyName("documentType")]
    public string DocumentType { get; set; } = "Invoice";

    [JsonPropertyName("documentNo")]
    public string DocumentNo { get; set; } = string.Empty;

    [JsonPropertyName("documentDate")]
    public string DocumentDate { get; set; } = string.Empty;

    [JsonPropertyName("postingDate")]
    public string PostingDate { get; set; } = string.Empty;

    [JsonPropertyName("currencyCode")]
    public string CurrencyCode { get; set; } = string.Empty;

    [JsonPropertyName("paymentMethodCode")]
    public string PaymentMethodCode { get; set; } = string.Empty; 

    /// <summary>
    /// Stored as given; nothing here sums it from SalesInvoiceLines.
    /// </summary>
    [JsonPropertyName("amountInclVAT")]
    public decimal AmountInclVAT { get; set; }

    /// <summary>
    /// A list, so one invoice can carry several customer rows or none; the initializer makes it
    /// empty rather than null.
    /// </summary>
    [JsonPropertyName("customerDetails")]
    public List<CustomerDetail> CustomerDetails { get; set; } = new();

    [JsonPropertyName("salesInvoiceLines")]
    public List<SalesInvoiceLine> SalesInvoiceLines { get; set; } = new();
}

public class CustomerDetail
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    /// <summary>
    /// Typed Guid, so deserializing a string that isn't a valid Guid throws JsonException.
    /// </summary>
    [JsonPropertyName("customerId")]
    public Guid CustomerId { get; set; } = Guid.Empty;

    [JsonPropertyName("customerFirstName")]
    public string CustomerFirstName { get; set; } = string.Empty;

    [JsonPropertyName("customerLastName")]
    public string CustomerLastName { get; set; } = string.Empty;

    [JsonPropertyName("customerVatRegNo")]
    public string CustomerVatRegNo { get; set; } = string.Empty;

    [JsonPropertyName("customerFiscCode")]
    public string CustomerFiscCode { get; set; } = string.Empty;

}

public class SalesInvoiceLine
{
    [JsonPropertyName("entryNo")]
    public int EntryNo { get; set; }

    [JsonPropertyName("runNo")]
    public string RunNo { get; set; } = string.Empty;

    [JsonPropertyName("lineNo")]
    public int LineNo { get; set; }

    [JsonPropertyName("itemNo")]
    public string ItemNo { get; set; } = string.Empty;

    [JsonPropertyName("variantCode")]
    public string VariantCode { get; set; } = string.Empty;

    [JsonPropertyName("unitOfMeasureCode")]
    public string UnitOfMeasureCode { get; set; } = string.Empty;

    [JsonPropertyName("quantity")]
    public decimal Quantity { get; set; }

    /// <summary>
    /// Gross unit price, line amount and discount are sent as separate values; the class computes
    /// none of them.
    /// </summary>
    [JsonPropertyName("grossUnitPrice")]
    public decimal GrossUnitPrice { get; set; }

    [JsonPropertyName("grossLineAmount")]
    public decimal GrossLineAmount { get; set; }

    [JsonPropertyName("discountAmount")]
    public decimal DiscountAmount { get; set; }
}
