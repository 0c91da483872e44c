/*
 * Records a lock on a document: the document's id and type as text, the store, the user holding
 * the lock and the time it was taken. The document is identified by these strings rather than by
 * an association, so the id and the type together name it.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class LockedDocuments : XPLiteObject
    {
        // Fields...
        private int fLockedDocumentId;
        /// <summary>
        /// DocumentId and DocumentType carry no index or unique constraint here.
        /// </summary>
        private string fDocumentId;
        private string fDocumentType;
        private Stores fStoreId;
        private SecuritySystemUser fUserId;
        /// <summary>
        /// LockTime is non-nullable, so a lock whose time was never assigned holds
        /// DateTime.MinValue.
        /// </summary>
        private DateTime fLockTime;

        public LockedDocuments(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int LockedDocumentId
        {
            get { return fLockedDocumentId; }
            set { base.SetPropertyValue(nameof(LockedDocumentId), ref fLockedDocumentId, value); }
        }
        [Size(50)]
        public string DocumentId
        {
            get { return fDocumentId; }
            set { base.SetPropertyValue(nameof(DocumentId), ref fDocumentId, value); }
        }
        [Size(500)]
        public string DocumentType
        {
            get { return fDocumentType; }
            set { base.SetPropertyValue(nameof(DocumentType), ref fDocumentType, value); }
        }
        /// <summary>
        /// The store and the user are XPO references whose association names pair them with
        /// collections on Stores and SecuritySystemUser.
        /// </summary>
        [Association("LockedDocumentsReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { base.SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        [Association("LockedDocumentsReferencesSecuritySystemUser")]
        public SecuritySystemUser UserId
        {
            get { return fUserId; }
            set { base.SetPropertyValue(nameof(UserId), ref fUserId, value); }
        }
        public DateTime LockTime
        {
            get { return fLockTime; }
            set { base.SetPropertyValue(nameof(LockTime), ref fLockTime, value); }
        }

    }

}
