/*
 * Persistent row linking a company and a store to a sender company, together with a Progressive
 * integer and a Prefix string. All values are plain stored fields, and nothing in this class
 * advances Progressive or joins it with Prefix.
 */
using DevExpress.Xpo;


namespace ZalleVel.MELRATRA
{
    public class EICompaniesSenders : XPLiteObject { public EICompaniesSenders(Session session) : base(session) { }
        
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
        
        int fEICompaniesSendersId;
        [Key(true)]
        public int EICompaniesSendersId {
            get { return fEICompaniesSendersId; }
            set { SetPropertyValue("EICompaniesSendersId", ref fEICompaniesSendersId, value); }
        }
        
        Companies fCompanyId;
        /// <summary>
        /// The two Companies references carry distinct association names so that XPO keeps
        /// CompanyId and SenderCompanyId apart.
        /// </summary>
        [Association("CompaniesReferencesEICompaniesSenders_CompanyId")]
        public Companies CompanyId {
            get { return fCompanyId; }
            set { SetPropertyValue("CompanyId", ref fCompanyId, value); }
        }
        
        Stores fStoreId;
        /// <summary>
        /// Unlike the two Companies links, this association has no name, so XPO itself has to match
        /// it with the Stores side.
        /// </summary>
        [Association]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue("StoreId", ref fStoreId, value); }
        }
        
        Companies fSenderCompanyId;
        [Association("CompaniesReferencesEICompaniesSenders_SenderCompanyId")]
        public Companies SenderCompanyId {
            get { return fSenderCompanyId; }
            set { SetPropertyValue("SenderCompanyId", ref fSenderCompanyId, value); }
        }
        
        int fProgressive;
        /// <summary>
        /// Progressive starts at 0 on a new row; any change comes from callers setting it and
        /// committing the session.
        /// </summary>
        public int Progressive {
            get { return fProgressive; }
            set { SetPropertyValue("Progressive", ref fProgressive, value); }
        }
        
        string fPrefix;
        public string Prefix {
        	get { return fPrefix; }
        	set { SetPropertyValue("Prefix", ref fPrefix, value); }
        }
        
    }

}
