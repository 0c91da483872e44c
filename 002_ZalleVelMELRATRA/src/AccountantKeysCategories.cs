using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    public class AccountantKeysCategories : XPLiteObject {
        int fAccountantKeyCategoryId;   [Key(true)]
        public int AccountantKeyCategoryId {
            get => fAccountantKeyCategoryId;
            set => SetPropertyValue<int>("AccountantKeyCategoryId", ref fAccountantKeyCategoryId, value);
        }

        string fCode;
        [Size(50)]
        public string Code {
            get => fCode;
            set => SetPropertyValue<string>("Code", ref fCode, value);
        }
        /// <summary>
        /// Name has no Size attribute, so its column width falls back to the XPO default for
        /// strings rather than the 500 used on similar fields.
        /// </summary>
        string fName;
        public string Name {
            get => fName;
            set => SetPropertyValue<string>("Name", ref fName, value);
        }
        [Association(@"AccountantKeysReferencesAccountantKeysCategories")]
        public XPCollection<AccountantKeys> AccountantKeysCollection { get { return GetCollection<AccountantKeys>("AccountantKeysCollection"); } }

        public AccountantKeysCategories(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
