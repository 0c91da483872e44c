using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// VAT code of a product as the self-billing export reads it (Products.VatCodeId), with its
    /// rate in percent.
    /// </summary>
    public class VatCodes : XPLiteObject
    {
        int fVatCodeId;
        [Key(true)]
        public int VatCodeId
        {
            get { return fVatCodeId; }
            set { SetPropertyValue<int>(nameof(VatCodeId), ref fVatCodeId, value); }
        }
        decimal fVatValue;
        public decimal VatValue
        {
            get { return fVatValue; }
            set { SetPropertyValue<decimal>(nameof(VatValue), ref fVatValue, value); }
        }

        public VatCodes(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
