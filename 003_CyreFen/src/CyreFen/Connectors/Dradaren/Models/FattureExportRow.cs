/*
 * Maps one semicolon-separated, header-less invoice line of 33 fields (indexes 0–32) for
 * CsvHelper, in the same column order as the invoice-customer layout up to the voucher date.
 * Quantity and every amount are strings, so their formatting, decimal separator included, is
 * whatever the caller assigns. The en-US culture therefore affects only the two date columns.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class FattureExportRow {
    [Index(0)]
    public string TipoDocumento { get; set; }
    /// <summary>
    /// Has no Format attribute, so this date is converted with the en-US default pattern instead of
    /// dd/MM/yyyy.
    /// </summary>
    [Index(1)]
    public DateTime DataOrdine { get; set; }
    [Index(2)]
    public string NumeroFattura { get; set; }
    [Index(3)]
    public string CodiceCliente { get; set; }
    [Index(4)]
    public string CodiceWE { get; set; }
    [Index(5)]
    public string CodiceRE { get; set; }
    [Index(6)]
    public string CodiceRG { get; set; }
    [Index(7)]
    public string CodiceAG { get; set; }
    [Index(8)]
    public string DocRif { get; set; }
    [Index(9)]
    public string CegidCodiceCliente { get; set; }
    [Index(10)]
    public string RagioneSociale { get; set; }
    [Index(11)]
    public string Indirizzo { get; set; }
    [Index(12)]
    public string Cap { get; set; }
    [Index(13)]
    public string Citta { get; set; }
    [Index(14)]
    public string Provincia { get; set; }
    [Index(15)]
    public string Nazione { get; set; }
    [Index(16)]
    public string PIVA { get; set; }
    [Index(17)]
    public string PIVAInternazionale { get; set; }
    [Index(18)]
    public string CodiceFiscale { get; set; }
    [Index(19)]
    public string CodiceDestinatarioFE { get; set; }
    [Index(20)]
    public string PEC { get; set; }
    [Index(21)]
    public string CodiceArticolo { get; set; }
    [Index(22)]
    public string Quantita { get; set; }
    [Index(23)]
    public string CausaleRiga { get; set; }
    [Index(24)]
    public string Lordo { get; set; }
    [Index(25)]
    public string Sconto { get; set; }
    [Index(26)]
    public string PrezzoNetto { get; set; }
    [Index(27)]
    public string ScontoNetto { get; set; }
    [Index(28)]
    public string ImponibileNetto { get; set; }
    [Index(29)]
    public string Tipo { get; set; }
    [Index(30)]
    public string OrdineInterno { get; set; }
    [Index(31)]
    public string BuonoId { get; set; }
    /// <summary>
    /// Non-nullable and without Format, so an unset value is written as DateTime.MinValue in the
    /// en-US default pattern, and an empty field cannot be read into it.
    /// </summary>
    [Index(32)]
    public DateTime BuonoData { get; set; }
  }
}
