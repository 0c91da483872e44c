/*
 * Persists a license that ties a token of up to 450 characters to one store and one cash register
 * number through XPO.
 */
using DevExpress.Xpo;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class Licenses : XPLiteObject
    {
        // Fields...
        private int fLicenseId;
        private Stores fStoreId;
        private byte fCashRegister;
        private string fToken;

        public Licenses(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// Key(true) lets XPO generate the integer key, so new objects leave it unset.
        /// </summary>
        [Key(true)]
        public int LicenseId
        {
            get { return fLicenseId; }
            set { base.SetPropertyValue(nameof(LicenseId), ref fLicenseId, value); }
        }
        /// <summary>
        /// XPO matches this reference to the collection on Stores that carries the same association
        /// name.
        /// </summary>
        [Association("LicensesReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { base.SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        /// <summary>
        /// A byte, so register numbers range from 0 to 255.
        /// </summary>
        public byte CashRegister
        {
            get { return fCashRegister; }
            set { base.SetPropertyValue(nameof(CashRegister), ref fCashRegister, value); }
        }
        [Size(450)]
        public string Token
        {
            get { return fToken; }
            set { base.SetPropertyValue(nameof(Token), ref fToken, value); }
        }
    }

}
