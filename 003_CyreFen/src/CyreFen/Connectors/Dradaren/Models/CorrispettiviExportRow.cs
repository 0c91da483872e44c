/*
 * Maps one semicolon-separated, header-less line of 20 fields for CsvHelper. It follows the
 * invoice-customer layout without the invoice number and the customer registry block, so every
 * later column sits at a lower index. Fields are placed only by Index, dates use dd/MM/yyyy and
 * decimals use the en-US dot separator.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class CorrispettiviExportRow {
    [Index(0)]
    public string TipoDocumento { get; set; }
    [Format("dd/MM/yyyy")]
    [Index(1)]
    public DateTime DataOrdine { get; set; }
    [Index(2)]
    public string CodiceCliente { get; set; }
    [Index(3)]
    public string CodiceWE { get; set; }
    [Index(4)]
    public string CodiceRE { get; set; }
    [Index(5)]
    public string CodiceRG { get; set; }
    [Index(6)]
    public string CodiceAG { get; set; }
    [Index(7)]
    public string DocRif { get; set; }
    [Index(8)]
    public string CodiceArticolo { get; set; }
    [Index(9)]
    public decimal Quantita { get; set; }
    [Index(10)]
    public string CausaleRiga { get; set; }
    [Index(11)]
    public decimal Lordo { get; set; }
    [Index(12)]
    public decimal Sconto { get; set; }
    [Index(13)]
    public decimal PrezzoNetto { get; set; }
    [Index(14)]
    public decimal ScontoNetto { get; set; }
    [Index(15)]
    public decimal ImponibileNetto { get; set; }
    [Index(16)]
    public string Tipo { get; set; }
    [Index(17)]
    public string OrdineInterno { get; set; }
    [Index(18)]
    public string BuonoId { get; set; }
    /// <summary>
    /// Nullable: an empty field maps to null and null is written empty, while the non-nullable
    /// DataOrdine always carries a value.
    /// </summary>
    [Format("dd/MM/yyyy")]
    [Index(19)]
    public DateTime? BuonoData { get; set; }
  }
}
