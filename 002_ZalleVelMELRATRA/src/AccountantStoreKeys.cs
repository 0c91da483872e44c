using DevExpress.Xpo;
using System.ComponentModel;

namespace ZalleVel.MELRATRA {
    public class AccountantStoreKeys : XPLiteObject {
        int fAccountantStoreKeyId;   [Key(true)]
        public int AccountantStoreKeyId {
            get => fAccountantStoreKeyId;
            set => SetPropertyValue<int>("AccountantStoreKeyId", ref fAccountantStoreKeyId, value);
        }

        AccountantKeys fAccountantKeyId;
        [Association(@"AccountantStoreKeysReferencesAccountantKeys")]
        public AccountantKeys AccountantKeyId {
            get => fAccountantKeyId;
            set => SetPropertyValue<AccountantKeys>("AccountantKeyId", ref fAccountantKeyId, value);
        }
        Stores fStoreId;
        [Association(@"AccountantStoreKeysReferencesStores")]
        public Stores StoreId {
            get => fStoreId;
            set => SetPropertyValue<Stores>("StoreId", ref fStoreId, value);
        }
        /// <summary>
        /// Value has the same 50-character limit as AccountantKeys.Value, and nothing here relates
        /// the two.
        /// </summary>
        string fValue;
        [Size(50)]
        public string Value {
            get => fValue;
            set => SetPropertyValue<string>("Value", ref fValue, value);
        }
        string fDescription;
        [Size(50)]
        public string Description {
            get => fDescription;
            set => SetPropertyValue<string>("Description", ref fDescription, value);
        }

        public AccountantStoreKeys(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
