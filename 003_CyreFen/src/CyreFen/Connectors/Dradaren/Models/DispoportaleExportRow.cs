/*
 * Maps a semicolon-separated, header-less availability line of eight fields for CsvHelper: client
 * and article codes, four integer counts, then two depot and shop-type codes. Because the counts
 * are int, a field with a decimal part such as "3.0" fails to convert on reading.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class DispoportaleExportRow {
    [Index(0)]
    public string CODCLI { get; set; }
    [Index(1)]
    public string CODART { get; set; }
    [Index(2)]
    public int GIACENZA { get; set; }
    [Index(3)]
    public int SELLOUT { get; set; }
    [Index(4)]
    public int PRENOTATOOUT { get; set; }
    [Index(5)]
    public int BOLLE { get; set; }
    [Index(6)]
    public string ENGDEPOT { get; set; }
    [Index(7)]
    public string ENGTIPONEGOZIO { get; set; }
  }
}
