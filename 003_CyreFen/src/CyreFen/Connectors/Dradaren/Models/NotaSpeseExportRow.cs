/*
 * Maps a semicolon-separated, header-less expense line of six fields for CsvHelper. The
 * registration date uses dd/MM/yyyy and the id must be an integer.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class NotaSpeseExportRow {
    [Index(0)]
    public string codiceCliente { get; set; }
    [Index(1)]
    [Format("dd/MM/yyyy")]
    public DateTime dataReg { get; set; }
    [Index(2)]
    public int id { get; set; }
    [Index(3)]
    public string tipoSpesa { get; set; }
    /// <summary>
    /// The amount is text, so the caller decides its decimal separator and precision.
    /// </summary>
    [Index(4)]
    public string importo { get; set; }
    [Index(5)]
    public string divisa { get; set; }
  }
}
