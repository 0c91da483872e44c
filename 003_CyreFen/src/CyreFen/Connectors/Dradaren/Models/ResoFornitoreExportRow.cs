/*
 * Maps a semicolon-separated, header-less supplier-return line of twelve fields for CsvHelper. It
 * links an order reference, article, quantity and package data to supplier and store codes.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {

  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class ResoFornitoreExportRow {
    [Index(0)]
    public string OrdineRiferimento { get; set; }
    [Index(1)]
    public string CodiceArticolo { get; set; }
    /// <summary>
    /// A decimal with the en-US dot separator, so 1.5 appears as "1.5"; the package count at index
    /// 4 must be an integer.
    /// </summary>
    [Index(2)]
    public decimal Quantita { get; set; }
    [Index(3)]
    public string NumeroDelCollo { get; set; }
    [Index(4)]
    public int NumeroColli { get; set; }
    [Index(5)]
    public string CodiceWE { get; set; }
    [Index(6)]
    public string Causale { get; set; }
    [Index(7)]
    public string ChiaveCegid { get; set; }
    [Index(8)]
    public string Fornitore { get; set; }
    [Index(9)]
    public bool FlagRiferimento { get; set; }
    /// <summary>
    /// Nullable: an empty field gives null, and any other value uses dd/MM/yyyy.
    /// </summary>
    [Index(10)]
    [Format("dd/MM/yyyy")]
    public DateTime? DataReso { get; set; }
    [Index(11)]
    public string CodiceNegozioCegid { get; set; }
  }
}
