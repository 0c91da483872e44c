/*
 * Persists one money movement: an amount moved from a source to a destination, each described by
 * an accounting key, a free-text name and a user. It also holds a cause key, a POS payment type
 * and the movement type. It records the store, the cash register, the creating user, notes, the
 * store day close it belongs to, and the creation, transfer and receive times. The accounting keys
 * and payment type sit in their own fields rather than being read through MoneyMovementTypeId, so
 * editing a type row does not change values already stored on a movement.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class MoneyMovements : XPLiteObject
    {
        // Fields...
        private Guid fMoneyMovementId;
        private Stores fStoreId;
        private byte fCashRegister;
        private DateTime fCreateTime;
        private AccountantKeys fCauseAccountantKeyId;
        private AccountantKeys fSourceAccountantKeyId;
        private string fSourceName;
        private AccountantKeys fDestinationAccountantKeyId;
        private string fDestinationName;
        private PosPaymentTypes fPosPaymentTypeId;
        private decimal fAmount;
        private SecuritySystemUser fUserId;
        private string fNotes;
        private SecuritySystemUser fSourceUserId;
        private SecuritySystemUser fDestinationUserId;
        private StoreDayCloses fStoreDayCloseId;
        private DateTime? fTransferTime;
        private DateTime fReceiveTime;
        private MoneyMovementTypes fMoneyMovementTypeId;

        public MoneyMovements(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// Key(true) on a Guid makes XPO generate the key value, so callers do not assign it.
        /// </summary>
        [Key(true)]
        public Guid MoneyMovementId
        {
            get { return fMoneyMovementId; }
            set { base.SetPropertyValue(nameof(MoneyMovementId), ref fMoneyMovementId, value); }
        }
        [Association("MoneyMovementsReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { base.SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        public byte CashRegister
        {
            get { return fCashRegister; }
            set { base.SetPropertyValue(nameof(CashRegister), ref fCashRegister, value); }
        }
        public DateTime CreateTime
        {
            get { return fCreateTime; }
            set { base.SetPropertyValue(nameof(CreateTime), ref fCreateTime, value); }
        }
        /// <summary>
        /// Cause, source and destination each reference AccountantKeys. Association names with the
        /// _Cause, _Source and _Destination suffixes keep the three links apart on that class.
        /// These names differ from those used by MoneyMovementTypes, so each class has its own
        /// collections there.
        /// </summary>
        [Association("MoneyMovementsReferencesAccountantKeys_Cause")]
        public AccountantKeys CauseAccountantKeyId
        {
            get { return fCauseAccountantKeyId; }
            set { base.SetPropertyValue(nameof(CauseAccountantKeyId), ref fCauseAccountantKeyId, value); }
        }
        [Association("MoneyMovementsReferencesAccountantKeys_Source")]
        public AccountantKeys SourceAccountantKeyId
        {
            get { return fSourceAccountantKeyId; }
            set { base.SetPropertyValue(nameof(SourceAccountantKeyId), ref fSourceAccountantKeyId, value); }
        }
        /// <summary>
        /// Free text stored beside the source key, up to 500 characters. Nothing here ties it to
        /// the key's own data, and DestinationName works the same way.
        /// </summary>
        [Size(500)]
        public string SourceName
        {
            get { return fSourceName; }
            set { base.SetPropertyValue(nameof(SourceName), ref fSourceName, value); }
        }
        [Association("MoneyMovementsReferencesAccountantKeys_Destination")]
        public AccountantKeys DestinationAccountantKeyId
        {
            get { return fDestinationAccountantKeyId; }
            set { base.SetPropertyValue(nameof(DestinationAccountantKeyId), ref fDestinationAccountantKeyId, value); }
        }
        [Size(500)]
        public string DestinationName
        {
            get { return fDestinationName; }
            set { base.SetPropertyValue(nameof(DestinationName), ref fDestinationName, value); }
        }
        [Association("MoneyMovementsReferencesPosPaymentTypes")]
        public PosPaymentTypes PosPaymentTypeId
        {
            get { return fPosPaymentTypeId; }
            set { base.SetPropertyValue(nameof(PosPaymentTypeId), ref fPosPaymentTypeId, value); }
        }
        /// <summary>
        /// Amount is a decimal, which keeps exact values; its sign is not checked here.
        /// </summary>
        public decimal Amount
        {
            get { return fAmount; }
            set { base.SetPropertyValue(nameof(Amount), ref fAmount, value); }
        }
        /// <summary>
        /// Three references point at SecuritySystemUser. The unsuffixed, 2 and 1 association names
        /// keep the creating user, the source user and the destination user on separate collections
        /// of that class.
        /// </summary>
        [Association("MoneyMovementsReferencesSecuritySystemUser")]
        public SecuritySystemUser UserId
        {
            get { return fUserId; }
            set { base.SetPropertyValue(nameof(UserId), ref fUserId, value); }
        }
        [Size(500)]
        public string Notes
        {
            get { return fNotes; }
            set { base.SetPropertyValue(nameof(Notes), ref fNotes, value); }
        }
        [Association("MoneyMovementsReferencesSecuritySystemUser2")]
        public SecuritySystemUser SourceUserId
        {
            get { return fSourceUserId; }
            set { base.SetPropertyValue(nameof(SourceUserId), ref fSourceUserId, value); }
        }
        [Association("MoneyMovementsReferencesSecuritySystemUser1")]
        public SecuritySystemUser DestinationUserId
        {
            get { return fDestinationUserId; }
            set { base.SetPropertyValue(nameof(DestinationUserId), ref fDestinationUserId, value); }
        }
        /// <summary>
        /// Links the movement to a store day close; the reference is null until one is assigned.
        /// </summary>
        [Association("MoneyMovementsReferencesStoreDayCloses")]
        public StoreDayCloses StoreDayCloseId
        {
            get { return fStoreDayCloseId; }
            set { base.SetPropertyValue(nameof(StoreDayCloseId), ref fStoreDayCloseId, value); }
        }
        /// <summary>
        /// TransferTime is nullable and ReceiveTime is not, so an unassigned receive time holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime? TransferTime
        {
            get { return fTransferTime; }
            set { base.SetPropertyValue(nameof(TransferTime), ref fTransferTime, value); }
        }
        public DateTime ReceiveTime
        {
            get { return fReceiveTime; }
            set { base.SetPropertyValue(nameof(ReceiveTime), ref fReceiveTime, value); }
        }
        /// <summary>
        /// Pairs with MoneyMovementTypes.MoneyMovementsCollection, which carries the same
        /// association name.
        /// </summary>
        [Association("MoneyMovementsReferencesMoneyMovementTypes")]
        public MoneyMovementTypes MoneyMovementTypeId
        {
            get { return fMoneyMovementTypeId; }
            set { base.SetPropertyValue(nameof(MoneyMovementTypeId), ref fMoneyMovementTypeId, value); }
        }
    }

}
