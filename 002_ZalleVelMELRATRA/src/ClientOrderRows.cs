/*
 * Persists one line of a client order: the order it belongs to, the style ordered, a quantity, a
 * VAT-inclusive gross unit value, a discount value and an optional discount cause. The order link
 * pairs with ClientOrders.ClientOrderRowsCollection, so setting ClientOrderId adds the row to that
 * collection once it is loaded. No line total is computed here; callers combine the stored values
 * themselves.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class ClientOrderRows : XPLiteObject
    {
        int fClientOrderRowId;
        [Key(true)]
        public int ClientOrderRowId
        {
            get { return fClientOrderRowId; }
            set { SetPropertyValue<int>(nameof(ClientOrderRowId), ref fClientOrderRowId, value); }
        }
        ZalleVel.MELRATRA.ClientOrders fClientOrderId;
        [Association("ClientOrderRowsReferencesClientOrders")]
        public ZalleVel.MELRATRA.ClientOrders ClientOrderId
        {
            get { return fClientOrderId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.ClientOrders>(nameof(ClientOrderId), ref fClientOrderId, value); }
        }
        ZalleVel.MELRATRA.Styles fStyleId;
        [Association("ClientOrderRowsReferencesStyles")]
        public ZalleVel.MELRATRA.Styles StyleId
        {
            get { return fStyleId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Styles>(nameof(StyleId), ref fStyleId, value); }
        }
        /// <summary>
        /// Quantity is an int with no bound set here, so zero or negative quantities are stored as
        /// given.
        /// </summary>
        int fQuantity;
        public int Quantity
        {
            get { return fQuantity; }
            set { SetPropertyValue<int>(nameof(Quantity), ref fQuantity, value); }
        }
        decimal fGrossUnitValueVatIncluded;
        public decimal GrossUnitValueVatIncluded
        {
            get { return fGrossUnitValueVatIncluded; }
            set { SetPropertyValue<decimal>(nameof(GrossUnitValueVatIncluded), ref fGrossUnitValueVatIncluded, value); }
        }
        /// <summary>
        /// DiscountValue is stored beside the gross unit value with no check that it is smaller,
        /// and this class does not fix whether it applies per unit or per line.
        /// </summary>
        decimal fDiscountValue;
        public decimal DiscountValue
        {
            get { return fDiscountValue; }
            set { SetPropertyValue<decimal>(nameof(DiscountValue), ref fDiscountValue, value); }
        }
        ZalleVel.MELRATRA.DiscountCauses fDiscountCauseId;
        [Association("ClientOrderRowsReferencesDiscountCauses")]
        public ZalleVel.MELRATRA.DiscountCauses DiscountCauseId
        {
            get { return fDiscountCauseId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.DiscountCauses>(nameof(DiscountCauseId), ref fDiscountCauseId, value); }
        }
        public ClientOrderRows(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
