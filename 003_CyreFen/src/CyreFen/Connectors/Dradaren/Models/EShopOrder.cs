/*
 * Holds the four positional fields of an e-shop order line (timestamp, customer, order reference,
 * status), all as text. Unlike EShopOrderStatus, it declares no delimiter, culture or header
 * attributes.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  public class EShopOrder {
    [Index(0)]
    public string DataEOra { get; set; }
    [Index(1)]
    public string IdCliente { get; set; }
    [Index(2)]
    public string RiferimentoOrdine { get; set; }
    [Index(3)]
    public string Status { get; set; }
  }
}
