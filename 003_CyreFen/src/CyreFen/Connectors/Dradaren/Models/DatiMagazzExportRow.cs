/*
 * Maps a semicolon-separated, header-less stock line of seven fields for CsvHelper: date, company,
 * article, quantity, FIFO, unit and deletion flag. Having no access modifier, the class is
 * internal to its assembly, and quantity and deletion flag are read only from whole-number text.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  class DatiMagazzExportRow {
    [Format("dd/MM/yyyy")]
    [Index(0)]
    public DateTime DataGiacenza { get; set; }
    [Index(1)]
    public string CodiceSocieta { get; set; }
    [Index(2)]
    public string CodiceArticolo { get; set; }
    [Index(3)]
    public int Quantita { get; set; }
    [Index(4)]
    public string Fifo { get; set; }
    [Index(5)]
    public string Unita { get; set; }
    [Index(6)]
    public int IsEliminato { get; set; }

  }
}
