/*
 * Maps a semicolon-separated, header-less period line of seven fields for CsvHelper, using the
 * en-GB culture.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-GB")]
  [HasHeaderRecord(false)]
  public class Periodi {

    [Index(0)]
    public string HEADER { get; set; }
    [Index(1)]
    public string GFP_CODEPERIODE { get; set; }
    [Index(2)]
    public string GFP_LIBELLE { get; set; }
    /// <summary>
    /// Has no Format attribute, so the start and end dates follow en-GB conventions and read day
    /// before month.
    /// </summary>
    [Index(3)]
    public DateTime GFP_DATEDEBUT { get; set; }
    [Index(4)]
    public DateTime GFP_DATEFIN { get; set; }
    [Index(5)]
    public bool GFP_PROMO { get; set; }
    [Index(6)]
    public string GPF_DEMARQUE { get; set; }
  }
}
