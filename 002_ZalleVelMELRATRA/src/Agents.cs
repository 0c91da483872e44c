using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    /// <summary>
    /// Agent row linking one store and one company; both references may be null.
    /// </summary>
    public class Agents : XPLiteObject {
        int fAgentId;   [Key(true)]
        public int AgentId {
            get => fAgentId;
            set => SetPropertyValue<int>("AgentId", ref fAgentId, value);
        }

        Stores fStoreId;
        [Association(@"AgentsReferencesStores")]
        public Stores StoreId {
            get => fStoreId;
            set => SetPropertyValue<Stores>("StoreId", ref fStoreId, value);
        }
        Companies fCompanyId;
        [Association(@"AgentsReferencesCompanies")]
        public Companies CompanyId {
            get => fCompanyId;
            set => SetPropertyValue<Companies>("CompanyId", ref fCompanyId, value);
        }

        public Agents(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
