/*
 * Maps a semicolon-separated, header-less hierarchy line for CsvHelper: record type, type, code
 * and description, all as text. The class has no access modifier, so it is internal to its
 * assembly.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  class Gerarchia {
    [Index(0)]
    public string RecordType { get; set; }
    [Index(1)]
    public string Tipo { get; set; }
    [Index(2)]
    public string Codice { get; set; }
    [Index(3)]
    public string Descrizione { get; set; }
  }
}
