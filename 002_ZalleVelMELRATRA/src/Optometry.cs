/*
 * Maps one persisted optometry record through XPO. Each property keeps its value in a backing
 * field and routes writes through SetPropertyValue, which raises change notification and lets the
 * session track the object as modified. The record refers to a store, the creating user, a contact
 * and a layout by object reference. It also carries free-form notes, a binary document, a number
 * and four timestamps. The class has no logic beyond construction.
 */
using DevExpress.Xpo;
using System;
namespace ZalleVel.MELRATRA
{
    public class Optometry : XPLiteObject
    {
        Guid fOptometryId;
        /// <summary>
        /// Key(true) lets XPO generate the Guid key, so callers need not assign one before saving.
        /// </summary>
        [Key(true)]
        public Guid OptometryId
        {
            get { return fOptometryId; }
            set { SetPropertyValue<Guid>(nameof(OptometryId), ref fOptometryId, value); }
        }
        Stores fStoreId;
        /// <summary>
        /// XPO pairs the two ends of a relation by this name, so it must match the attribute on the
        /// corresponding collection in Stores.
        /// </summary>
        [Association(@"OptometryReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
        }
        SecuritySystemUser fCreateUserId;
        [Association(@"OptometryReferencesSecuritySystemUser")]
        public SecuritySystemUser CreateUserId
        {
            get { return fCreateUserId; }
            set { SetPropertyValue<SecuritySystemUser>(nameof(CreateUserId), ref fCreateUserId, value); }
        }
        string fNotes;
        /// <summary>
        /// Size(-1) lifts the length limit, so the column is created unbounded instead of at the
        /// default string length.
        /// </summary>
        [Size(-1)]
        public string Notes
        {
            get { return fNotes; }
            set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
        }
        byte[] fDocument;
        [Size(-1)]
        [MemberDesignTimeVisibility(true)]
        public byte[] Document
        {
            get { return fDocument; }
            set { SetPropertyValue<byte[]>(nameof(Document), ref fDocument, value); }
        }
        Contacts fContactId;
        [Association(@"OptometryReferencesContacts")]
        public Contacts ContactId
        {
            get { return fContactId; }
            set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
        }
        DateTime fCreateTime;
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null; the same
        /// holds for ModifyTime, ReceiveTime and TransferTime.
        /// </summary>
        public DateTime CreateTime
        {
            get { return fCreateTime; }
            set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
        }
        DateTime fModifyTime;
        public DateTime ModifyTime
        {
            get { return fModifyTime; }
            set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
        }
        int fNumber;
        public int Number
        {
            get { return fNumber; }
            set { SetPropertyValue<int>(nameof(Number), ref fNumber, value); }
        }
        Layouts fLayoutId;
        [Association(@"OptometryReferencesLayouts")]
        public Layouts LayoutId
        {
            get { return fLayoutId; }
            set { SetPropertyValue<Layouts>(nameof(LayoutId), ref fLayoutId, value); }
        }
        DateTime fReceiveTime;
        public DateTime ReceiveTime
        {
            get { return fReceiveTime; }
            set { SetPropertyValue<DateTime>(nameof(ReceiveTime), ref fReceiveTime, value); }
        }
        DateTime fTransferTime;
        public DateTime TransferTime
        {
            get { return fTransferTime; }
            set { SetPropertyValue<DateTime>(nameof(TransferTime), ref fTransferTime, value); }
        }
        public Optometry(Session session) : base(session) { }
        /// <summary>
        /// No defaults are assigned here, so every field starts at its type default.
        /// </summary>
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
