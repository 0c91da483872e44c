/*
 * Maps one headerless, semicolon-separated record of 17 columns, positions 0 to 16, with numbers
 * parsed under en-US rules.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models;

[Delimiter(";")]
[CultureInfo("en-US")]
[HasHeaderRecord(false)]
public class Bolle
{
    [Index(0)]
    public string? HEADER { get; set; }

    [Index(1)]
    public string? GP_ETABLISSMENT { get; set; }

    [Index(2)]
    public string? GP_DEPOT { get; set; }

    [Index(3)]
    public string? SS_CODEBARRE { get; set; }

    [Index(4)]
    public string? SS_CODEARTICLE { get; set; }

    /// <summary>
    /// The quantity and GP_DATEPIECE are non-nullable, so an empty field in either column fails
    /// conversion instead of giving a default.
    /// </summary>
    [Index(5)]
    public decimal SS_QTESTOCK { get; set; }

    [Format("dd/MM/yyyy")]
    [Index(6)]
    public DateTime GP_DATEPIECE { get; set; } 

    [Index(7)]
    public string? GP_REFINTERNE { get; set; }

    [Index(8)]
    public string? GP_REFEXTERNE { get; set; }

    [Index(9)]
    public string? SS_DEVISE { get; set; }

    [Index(10)]
    public decimal? SS_PRIXVTEUNITAIRE { get; set; }

    /// <summary>
    /// Parsed as a non-nullable integer, so an empty field or a value with decimals or letters
    /// fails the record.
    /// </summary>
    [Index(11)]
    public int GP_REFSUIVI { get; set; }

    [Index(12)]
    public string? SS_REFEXTERNE { get; set; }

    [Index(13)]
    public string? SS_LOTEXTERNE { get; set; }

    /// <summary>
    /// Unlike GP_DATEPIECE, this date is nullable, so an empty field reads as null.
    /// </summary>
    [Format("dd/MM/yyyy")]
    [Index(14)]
    public DateTime? SS_DATEPEREMTION { get; set; }

    [Index(15)]
    public string? SS_REFCATALOGUE { get; set; }

    [Index(16)]
    public string? GP_LIBREPIECE1 { get; set; }
}
