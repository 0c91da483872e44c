/*
 * Defines a configurable kind of money movement for a store and, optionally, one cash register. It
 * holds the accounting keys used for source, destination and cause, and the POS payment type.
 * Flags say whether the type is enabled, whether a document or a name must be given, and whether
 * the payment type may be changed. MoneyMovements rows point back here through
 * MoneyMovementsCollection, and ToString returns Name, so lists show the type by name.
 */
using DevExpress.Xpo;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class MoneyMovementTypes : XPLiteObject
    {
        // Fields...
        private int fMoneyMovementTypeId;
        private Stores fStoreId;
        /// <summary>
        /// CashRegister is a nullable int here, while MoneyMovements and Licenses store the
        /// register as a byte. Null leaves the register unspecified, and a value above 255 cannot
        /// be copied into those byte fields without a cast.
        /// </summary>
        private int? fCashRegister;
        private string fName;
        private AccountantKeys fSourceAccountantKeyId;
        private AccountantKeys fDestinationAccountantKeyId;
        private bool fIsEnabled;
        private AccountantKeys fCauseAccountantKeyId;
        private bool fIsDocumentMandatory;
        private bool fIsNameMandatory;
        private PosPaymentTypes fPosPaymentTypeId;
        private bool? fAllowChangePaymentType;
        private string fCode;

        public MoneyMovementTypes(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int MoneyMovementTypeId
        {
            get { return fMoneyMovementTypeId; }
            set { base.SetPropertyValue(nameof(MoneyMovementTypeId), ref fMoneyMovementTypeId, value); }
        }
        [Association("MoneyMovementTypesReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { base.SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        public int? CashRegister
        {
            get { return fCashRegister; }
            set { base.SetPropertyValue(nameof(CashRegister), ref fCashRegister, value); }
        }
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { base.SetPropertyValue(nameof(Name), ref fName, value); }
        }
        /// <summary>
        /// Three references point at AccountantKeys, so each needs a distinct association name
        /// (suffix 2, suffix 1, or none) for XPO to pair it with its own collection on that class.
        /// Swapping the names would cross the source and destination links.
        /// </summary>
        [Association("MoneyMovementTypesReferencesAccountantKeys2")]
        public AccountantKeys SourceAccountantKeyId
        {
            get { return fSourceAccountantKeyId; }
            set { base.SetPropertyValue(nameof(SourceAccountantKeyId), ref fSourceAccountantKeyId, value); }
        }
        [Association("MoneyMovementTypesReferencesAccountantKeys1")]
        public AccountantKeys DestinationAccountantKeyId
        {
            get { return fDestinationAccountantKeyId; }
            set { base.SetPropertyValue(nameof(DestinationAccountantKeyId), ref fDestinationAccountantKeyId, value); }
        }
        /// <summary>
        /// Plain bools default to false, so a new type is disabled, with no mandatory document or
        /// name, until these flags are set.
        /// </summary>
        public bool IsEnabled
        {
            get { return fIsEnabled; }
            set { base.SetPropertyValue(nameof(IsEnabled), ref fIsEnabled, value); }
        }
        [Association("MoneyMovementTypesReferencesAccountantKeys")]
        public AccountantKeys CauseAccountantKeyId
        {
            get { return fCauseAccountantKeyId; }
            set { base.SetPropertyValue(nameof(CauseAccountantKeyId), ref fCauseAccountantKeyId, value); }
        }
        public bool IsDocumentMandatory
        {
            get { return fIsDocumentMandatory; }
            set { base.SetPropertyValue(nameof(IsDocumentMandatory), ref fIsDocumentMandatory, value); }
        }
        public bool IsNameMandatory
        {
            get { return fIsNameMandatory; }
            set { base.SetPropertyValue(nameof(IsNameMandatory), ref fIsNameMandatory, value); }
        }
        [Association("MoneyMovementTypesReferencesPosPaymentTypes")]
        public PosPaymentTypes PosPaymentTypeId
        {
            get { return fPosPaymentTypeId; }
            set { base.SetPropertyValue(nameof(PosPaymentTypeId), ref fPosPaymentTypeId, value); }
        }
        /// <summary>
        /// AllowChangePaymentType is nullable, so it has three states: true, false, or null when
        /// unset. Code that reads it has to decide what null means.
        /// </summary>
        public bool? AllowChangePaymentType
        {
            get { return fAllowChangePaymentType; }
            set { base.SetPropertyValue(nameof(AllowChangePaymentType), ref fAllowChangePaymentType, value); }
        }
        [Size(50)]
        public string Code
        {
            get { return fCode; }
            set { base.SetPropertyValue(nameof(Code), ref fCode, value); }
        }

        /// <summary>
        /// Uses the same association name as MoneyMovements.MoneyMovementTypeId, which links the
        /// two sides.
        /// </summary>
        [Association("MoneyMovementsReferencesMoneyMovementTypes")]
        public XPCollection<MoneyMovements> MoneyMovementsCollection { get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection)); } }
        public override string ToString()
        {
            return Name;
        }
    }

}
