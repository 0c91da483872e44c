/*
 * Maps the seven-field stock line for CsvHelper in the same column order as DatiMagazzExportRow.
 * Unlike that class, it is public and keeps the date and deletion flag as raw text; only QTA is
 * converted, and it must be an integer.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {

  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class GiacenzaExportRow {
    [Index(0)]
    public string DATAGIACENZA { get; set; }
    [Index(1)]
    public string CODSOCIETA { get; set; }
    [Index(2)]
    public string CODART { get; set; }
    [Index(3)]
    public int QTA { get; set; }
    [Index(4)]
    public string FIFO { get; set; }
    [Index(5)]
    public string UNITA { get; set; }
    [Index(6)]
    public string ISELIMINATO { get; set; }
  }
}
