/*
 * Non-persistent XPO object holding a style's available stock quantity at one store. It needs a
 * Session but maps to no table.
 */
using DevExpress.Xpo;
using System;

namespace SydaBex.Models
{
    [NonPersistent]
    public class StyleStock : XPLiteObject
    {
        public int StyleId;
        public int StoreId;
        public string StoreCode;
        public decimal AvailableStockQuantity;
        public DateTime ModifyTime;

        public StyleStock(Session session) : base(session) { }
    }
}
