/*
 * Represents a semicolon-separated, header-less e-shop order status line and can build one from an
 * OrderActions record.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using System;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren.Models {
  [Delimiter(";")]
  [CultureInfo("en-US")]
  [HasHeaderRecord(false)]
  public class EShopOrderStatus {
    [Index(0)]
    public string DataEOra { get; set; }
    [Index(1)]
    public string IdCliente { get; set; }
    [Index(2)]
    public string RiferimentoOrdine { get; set; }
    [Index(3)]
    public string Status { get; set; }

    /// <summary>
    /// Leaves every field null, so an empty instance can be created and filled field by field.
    /// </summary>
    public EShopOrderStatus() { }

    public EShopOrderStatus(OrderActions o) {
      // Uses the current local time when ModifyTime is null; the slashes in the pattern stand for
      // the current culture's date separator.
      DataEOra = (o.ModifyTime ?? DateTime.Now).ToString("yyyy/MM/dd HH:mm:ss");
      // Dereferences the order and its creating contact, so both must be present.
      IdCliente = o.OrderId.CreateContactId.ContactId.ToString();
      // A missing external code becomes an empty string.
      RiferimentoOrdine = o.OrderId.ExternalCode ?? "";
      // Casts the raw sale state to OrderSaleState and upper-cases the name returned for it.
      Status = ClickAndCollectIOManager.GetOrderStatusName((OrderSaleState)o.OrderId.SaleState).ToString().ToUpper();
    }
  }
}
