/*
 * Describes one headerless, semicolon-separated record of 13 columns. Unlike the other models,
 * column 0 holds data rather than a HEADER field.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models;

[Delimiter(";")]
[CultureInfo("en-US")]
[HasHeaderRecord(false)]
public class MovimentiExportRow
{
    [Index(0)]
    public string? CodiceCliente { get; set; }

    [Index(1)]
    public string? CodiceArticolo { get; set; }

    [Index(2)]
    public decimal Quantita { get; set; }

    [Index(3)]
    public string? TipoMovimento { get; set; }

    /// <summary>
    /// Both dates use the dd/MM/yyyy pattern for reading and writing. They are non-nullable, so an
    /// empty field cannot be read back.
    /// </summary>
    [Index(4)]
    [Format("dd/MM/yyyy")]
    public DateTime DataDocumento { get; set; }

    [Index(5)]
    [Format("dd/MM/yyyy")]
    public DateTime DataRegistrazione { get; set; }

    [Index(6)]
    public string? DocumenteRiferimento { get; set; }

    /// <summary>
    /// Nullable, so a missing row number is written and read as an empty field.
    /// </summary>
    [Index(7)]
    public int? RigaRiferimento { get; set; }

    [Index(8)]
    public string? CodiceRiclassificato { get; set; }

    [Index(9)]
    public string? Id { get; set; }

    [Index(10)]
    public string? Testo { get; set; }

    [Index(11)]
    public string? ClienteTransf { get; set; }

    [Index(12)]
    public string? CausaleMov { get; set; }
}
