/*
 * Maps a semicolon-separated, header-less warehouse line of seven fields for CsvHelper: a depot
 * code, three free text fields and three free date fields.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {

  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class Magazzini {
    [Index(0)]
    public string GDE_DEPOT { get; set; }
    [Index(1)]
    public string GDE_CHARLIBRE3 { get; set; }
    [Index(2)]
    public string GDE_CHARLIBRE1 { get; set; }
    [Index(3)]
    public string GDE_CHARLIBRE2 { get; set; }
    /// <summary>
    /// Kept as text, unlike the other two free dates, so no date format is applied to it.
    /// </summary>
    [Index(4)]
    public string GDE_DATELIBRE3 { get; set; }

    /// <summary>
    /// Both nullable dates read an empty field as null; the order of the Format and Index
    /// attributes does not matter.
    /// </summary>
    [Format("dd/MM/yyyy")]
    [Index(5)]
    public DateTime? GDE_DATELIBRE1 { get; set; }

    [Index(6)]
    [Format("dd/MM/yyyy")]
    public DateTime? GDE_DATELIBRE2 { get; set; }
  }
}
