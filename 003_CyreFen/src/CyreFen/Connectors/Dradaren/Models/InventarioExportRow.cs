/*
 * Maps a semicolon-separated, header-less inventory line of seven fields for CsvHelper.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {

  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class InventarioExportRow {
    [Index(0)]
    public string Client { get; set; }
    [Index(1)]
    public string Material { get; set; }
    [Index(2)]
    public decimal Qty { 
      get => _quantity; 
      set => _quantity = decimal.Round(value, 0, MidpointRounding.AwayFromZero); 
    }
    private decimal _quantity;

    /// <summary>
    /// Uses day/month/year plus 24-hour hours and minutes; an empty field gives null.
    /// </summary>
    [Index(3)]
    [Format("dd/MM/yyyy HH:mm")]
    public DateTime? Date { get; set; }
    [Index(4)]
    public string codEan { get; set; }
    [Index(5)]
    public string tc { get; set; }
    [Index(6)]
    public string progressivo { get; set; }
  }
}
