using DevExpress.Xpo;

namespace ZalleVel.MELRATRA  {
    public class ContactClusters : XPLiteObject {
        int fContactClusterId;
        [Key(true)]
        public int ContactClusterId {
            get { return fContactClusterId; }
            set { SetPropertyValue<int>("ContactClusterId", ref fContactClusterId, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue<string>("Name", ref fName, value); }
        }
        string fNotes;
        [Size(500)]
        public string Notes {
            get { return fNotes; }
            set { SetPropertyValue<string>("Notes", ref fNotes, value); }
        }
        ClusterCategories fClusterCategoryId;
        [Association("ContactClustersReferencesClusterCategories")]
        public ClusterCategories ClusterCategoryId {
            get { return fClusterCategoryId; }
            set { SetPropertyValue<ClusterCategories>("ClusterCategoryId", ref fClusterCategoryId, value); }
        }
        /// <summary>
        /// Code is stored in a 50-character column, unlike the 500 characters used for Name and
        /// Notes.
        /// </summary>
        string fCode;
        [Size(50)]
        public string Code {
            get { return fCode; }
            set { SetPropertyValue<string>("Code", ref fCode, value); }
        }
        bool fIsActive;
        public bool IsActive {
            get { return fIsActive; }
            set { SetPropertyValue<bool>("IsActive", ref fIsActive, value); }
        }
        /// <summary>
        /// Aggregated makes the details part of this object, so deleting the cluster deletes them
        /// too. The name must equal the one on ContactClusterDetails.ContactClusterId.
        /// </summary>
        [Association("ContactClusterDetailsReferencesContactClusters"), Aggregated]
        public XPCollection<ContactClusterDetails> ContactClusterDetailsCollection { get { return GetCollection<ContactClusterDetails>("ContactClusterDetailsCollection"); } }
        /// <summary>
        /// Not aggregated, so deleting a cluster does not delete the promotions that reference it.
        /// </summary>
        [Association("PromotionsReferencesContactClusters")]
        public XPCollection<Promotions> PromotionsCollection { get { return GetCollection<Promotions>("PromotionsCollection"); } }
        public ContactClusters(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
