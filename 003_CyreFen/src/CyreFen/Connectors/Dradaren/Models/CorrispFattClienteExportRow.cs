/*
 * Describes one semicolon-separated, header-less line of 36 fields (indexes 0–35) for CsvHelper,
 * combining document, customer and line-amount data. Each field's column comes only from its Index
 * attribute, so reordering or renaming properties leaves the file unchanged, while changing an
 * index moves that field's column for every reader and writer. The en-US culture fixes the decimal
 * separator to a dot, so a Lordo of 1234.5 is written as "1234.5" rather than "1234,5".
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class CorrispFattClienteExportRow {
    [Index(0)]
    public string TipoDocumento { get; set; }

    /// <summary>
    /// Converted as two-digit day, two-digit month and four-digit year, so a month-first value
    /// whose day exceeds 12 fails to parse.
    /// </summary>
    [Format("dd/MM/yyyy")]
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

    /// <summary>
    /// Indexes 9–20 hold the end customer's registry and e-invoicing data, which the corrispettivi
    /// layout does not have.
    /// </summary>
    [Index(9)]
    public string CodiceClienteFinale { get; set; }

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
    public decimal Quantita { get; set; }

    [Index(23)]
    public string CausaleRiga { get; set; }

    [Index(24)]
    public decimal Lordo { get; set; }

    [Index(25)]
    public decimal Sconto { get; set; }

    [Index(26)]
    public decimal PrezzoNetto { get; set; }

    [Index(27)]
    public decimal ScontoNetto { get; set; }

    [Index(28)]
    public decimal ImponibileNetto { get; set; }

    [Index(29)]
    public string Tipo { get; set; }

    [Index(30)]
    public string OrdineInterno { get; set; }

    [Index(31)]
    public string BuonoID { get; set; }

    /// <summary>
    /// Nullable, so an empty field reads as null and null is written as an empty field; the
    /// reference date at index 35 behaves the same way.
    /// </summary>
    [Format("dd/MM/yyyy")]
    [Index(32)]
    public DateTime? BuonoData { get; set; }

    [Index(33)]
    public string AltriDatiGestionali_TipoDato { get; set; }

    [Index(34)]
    public string AltriDatiGestionali_RiferimentoTesto { get; set; }

    [Format("dd/MM/yyyy")]
    [Index(35)]
    public DateTime? AltriDatiGestionali_RiferimentoData { get; set; }
  }
}
