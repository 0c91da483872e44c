using System;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA  {
    public class ContactClusterDetails : XPLiteObject {
        int fContactClusterDetailId;
        [Key(true)]
        public int ContactClusterDetailId {
            get { return fContactClusterDetailId; }
            set { SetPropertyValue<int>("ContactClusterDetailId", ref fContactClusterDetailId, value); }
        }
        ContactClusters fContactClusterId;
        [Association("ContactClusterDetailsReferencesContactClusters")]
        public ContactClusters ContactClusterId {
            get { return fContactClusterId; }
            set { SetPropertyValue<ContactClusters>("ContactClusterId", ref fContactClusterId, value); }
        }
        Contacts fContactId;
        [Association("ContactClusterDetailsReferencesContacts")]
        public Contacts ContactId {
            get { return fContactId; }
            set { SetPropertyValue<Contacts>("ContactId", ref fContactId, value); }
        }
        /// <summary>
        /// The Size attribute only sets the column length to 500. The setter performs no length
        /// check of its own.
        /// </summary>
        string fContactExternalCode;
        [Size(500)]
        public string ContactExternalCode {
            get { return fContactExternalCode; }
            set { SetPropertyValue<string>("ContactExternalCode", ref fContactExternalCode, value); }
        }
        bool fIsEnabled;
        public bool IsEnabled {
            get { return fIsEnabled; }
            set { SetPropertyValue<bool>("IsEnabled", ref fIsEnabled, value); }
        }
        /// <summary>
        /// Nullable, so an unset time is stored as NULL instead of a default date. This class never
        /// sets either time field itself; callers must assign them.
        /// </summary>
        DateTime? fTransferTime;
        public DateTime? TransferTime {
            get { return fTransferTime; }
            set { SetPropertyValue<DateTime?>("TransferTime", ref fTransferTime, value); }
        }
        DateTime? fLastUpdateTime;
        public DateTime? LastUpdateTime {
            get { return fLastUpdateTime; }
            set { SetPropertyValue<DateTime?>("LastUpdateTime", ref fLastUpdateTime, value); }
        }
        public ContactClusterDetails(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
