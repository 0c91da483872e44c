/*
 * Persists notification records tied to a store: type, subject, body, sender and state text; UTC
 * creation, expiry and dismissal times; an external key; and the register and user that dismissed
 * the notification. Each property is a field with a SetPropertyValue setter so XPO tracks changes.
 * The Guid key is generated on first save. The Stores and SecuritySystemUser references use named
 * associations to pair with collections on those classes. Nothing in the class advances State or
 * fills the dismissal fields, so callers set them.
 */
using DevExpress.Xpo;
using System;
namespace ZalleVel.MELRATRA
{
    public class Notifications : XPLiteObject
    {
        private Guid fNotificationId;
        [Key(true)]
        public Guid NotificationId
        {
            get { return fNotificationId; }
            set { SetPropertyValue<Guid>("NotificationId", ref fNotificationId, value); }
        }

        private Stores fStoreId;
        [Association("NotificationsReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue<Stores>("StoreId", ref fStoreId, value); }
        }

        private String fType;
        [Size(100)]
        public String Type
        {
            get { return fType; }
            set { SetPropertyValue<String>("Type", ref fType, value); }
        }

        private String fSubject;
        [Size(500)]
        public String Subject
        {
            get { return fSubject; }
            set { SetPropertyValue<String>("Subject", ref fSubject, value); }
        }

        private String fBody;
        [Size(5000)]
        public String Body
        {
            get { return fBody; }
            set { SetPropertyValue<String>("Body", ref fBody, value); }
        }

        private String fSender;
        [Size(500)]
        public String Sender
        {
            get { return fSender; }
            set { SetPropertyValue<String>("Sender", ref fSender, value); }
        }

        private String fState;
        /// <summary>
        /// Free text up to twenty characters. No allowed values are enforced in this class.
        /// </summary>
        [Size(20)]
        public String State
        {
            get { return fState; }
            set { SetPropertyValue<String>("State", ref fState, value); }
        }

        private DateTime fCreateTimeUtc;
        /// <summary>
        /// Non-nullable, unlike DismissTimeUtc and ExpiresAtUtc, so an unset value is
        /// DateTime.MinValue. The Utc suffix is a naming rule only, since DateTime.Kind is not
        /// checked here.
        /// </summary>
        public DateTime CreateTimeUtc
        {
            get { return fCreateTimeUtc; }
            set { SetPropertyValue<DateTime>("CreateTimeUtc", ref fCreateTimeUtc, value); }
        }

        private DateTime? fDismissTimeUtc;
        public DateTime? DismissTimeUtc
        {
            get { return fDismissTimeUtc; }
            set { SetPropertyValue<DateTime?>("DismissTimeUtc", ref fDismissTimeUtc, value); }
        }

        private DateTime? fExpiresAtUtc;
        public DateTime? ExpiresAtUtc
        {
            get { return fExpiresAtUtc; }
            set { SetPropertyValue<DateTime?>("ExpiresAtUtc", ref fExpiresAtUtc, value); }
        }

        private String fExternalKey;
        [Size(500)]
        public String ExternalKey
        {
            get { return fExternalKey; }
            set { SetPropertyValue<String>("ExternalKey", ref fExternalKey, value); }
        }

        private Int32? fDismissCashRegister;
        /// <summary>
        /// Int32? here, while Movements.CashRegister is a Byte, so a value above 255 can be stored
        /// here but would not fit there. Null means no register was recorded.
        /// </summary>
        public Int32? DismissCashRegister
        {
            get { return fDismissCashRegister; }
            set { SetPropertyValue<Int32?>("DismissCashRegister", ref fDismissCashRegister, value); }
        }

        private SecuritySystemUser fDismissUserId;
        /// <summary>
        /// Nulls here and in DismissTimeUtc are independent, so a dismissal time can exist without
        /// a user, and the other way round.
        /// </summary>
        [Association("NotificationsReferencesSecuritySystemUser")]
        public SecuritySystemUser DismissUserId
        {
            get { return fDismissUserId; }
            set { SetPropertyValue<SecuritySystemUser>("DismissUserId", ref fDismissUserId, value); }
        }

        public Notifications(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }

}
