using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    public class AccountTypes : XPLiteObject {
        int fAccountTypeId;   [Key(true)]
        public int AccountTypeId {
            get => fAccountTypeId;
            set => SetPropertyValue<int>("AccountTypeId", ref fAccountTypeId, value);
        }

        string fName;
        [Size(500)]
        public string Name {
            get => fName;
            set => SetPropertyValue<string>("Name", ref fName, value);
        }
        string fCode;
        [Size(50)]
        public string Code {
            get => fCode;
            set => SetPropertyValue<string>("Code", ref fCode, value);
        }
        /// <summary>
        /// Size(-1) maps the byte array to an unlimited-length column, so the icon is stored whole;
        /// a null array means no image is kept.
        /// </summary>
        byte[] fImageIcon;
        [Size(-1), MemberDesignTimeVisibility(true)]
        public byte[] ImageIcon {
            get => fImageIcon;
            set => SetPropertyValue<byte[]>("ImageIcon", ref fImageIcon, value);
        }
        [Association(@"AccountantKeysReferencesAccountTypes")]
        public XPCollection<AccountantKeys> AccountantKeysCollection { get { return GetCollection<AccountantKeys>("AccountantKeysCollection"); } }

        public AccountTypes(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
