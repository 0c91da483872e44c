/*
 * Maps a semicolon-separated, header-less supplier-return header line of seven fields for
 * CsvHelper. The document date uses dd/MM/yyyy and the cancellation flag is read as a boolean.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {

  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class Resifornitore {
    [Index(0)]
    public string HEADER { get; set; }
    [Index(1)]
    public string CODICE_NEGOZIO { get; set; }
    [Index(2)]
    public string NR_ORDINE { get; set; }

    [Format("dd/MM/yyyy")]
    [Index(3)]
    public DateTime DATA_DOCUMENTO { get; set; }
    [Index(4)]
    public string NR_COLLI { get; set; }
    [Index(5)]
    public string MOTIVO_RESO { get; set; }
    [Index(6)]
    public bool RESO_ANNULLATO { get; set; }
  }
}
