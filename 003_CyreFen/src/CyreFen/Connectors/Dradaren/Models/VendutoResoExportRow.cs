/*
 * Defines a headerless, semicolon-delimited CSV row of nineteen columns for CsvHelper with en-US
 * culture. Each decimal column is stored through a private field whose setter rounds to two
 * places, with midpoints away from zero. Values read from a file and values assigned in code
 * therefore hold at most two decimals. Lordo through ImponibileNetto also carry an F2 format, so
 * writing emits exactly two decimals, while Quantita has no format.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models;

[Delimiter(";")]
[CultureInfo("en-US")]
[HasHeaderRecord(false)]
class VendutoResoExportRow
{
    [Index(0)]
    public string TipoDocumento { get; set; }
    /// <summary>
    /// Nullable, so an empty date field yields null rather than a conversion failure.
    /// </summary>
    [Index(1)]
    [Format("dd/MM/yyyy")]
    public DateTime? DataOrdine { get; set; }
    [Index(2)]
    public string CodiceCliente { get; set; }
    [Index(3)]
    public string CodiceWE { get; set; }
    [Index(4)]
    public string CodiceRE { get; set; }
    [Index(5)]
    public string CodiceAG { get; set; }
    [Index(6)]
    public string CodiceRG { get; set; }
    [Index(7)]
    public string DocRif { get; set; }
    [Index(8)]
    public string CodiceArticolo { get; set; }

    decimal _quantita, _lordo, _sconto, _prezzonNetto, _scontoNetto, _imponibileNetto;

    [Index(9)]
    public decimal Quantita
    {
        get => _quantita;
        // Rounding happens on every set: 2.345 becomes 2.35 and -2.345 becomes -2.35. With no F2
        // format, 3 is written as 3, not 3.00.
        set => _quantita = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    [Index(10)]
    public string CasualeRiga { get; set; }
    [Index(11)]
    public string Impiego { get; set; }

    [Index(12)]
    [Format("F2")]
    public decimal Lordo
    {
        get => _lordo;
        set => _lordo = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    [Index(13)]
    [Format("F2")]
    public decimal Sconto
    {
        get => _sconto;
        set => _sconto = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }
    [Index(14)]
    [Format("F2")]
    public decimal PrezzoNetto
    {
        get => _prezzonNetto;
        set => _prezzonNetto = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }
    [Index(15)]
    [Format("F2")]
    public decimal ScontoNetto
    {
        get => _scontoNetto;
        set => _scontoNetto = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }
    [Index(16)]
    [Format("F2")]
    public decimal ImponibileNetto
    {
        get => _imponibileNetto;
        set => _imponibileNetto = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
    }
    [Index(17)]
    public string Tipo { get; set; }
    [Index(18)]
    public string OrdineInterno { get; set; }
}
