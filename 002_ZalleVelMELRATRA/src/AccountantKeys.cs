/*
 * Persistent XPO record for an accountant key: a code, a description and a string value, linked to
 * one AccountTypes object and one AccountantKeysCategories object. Its collections are the reverse
 * sides of references held by AccountantStoreKeys, MoneyMovements and MoneyMovementTypes, and XPO
 * fills each one from the rows whose reference carries the matching association name. Setting the
 * reference on the child side, such as AccountTypeId here, is enough for the object to appear in
 * the parent's collection.
 */
using DevExpress.Xpo;
using System;
using System.ComponentModel;

namespace ZalleVel.MELRATRA {
    public class AccountantKeys : XPLiteObject {
        /// <summary>
        /// The Key(true) attribute sits at the end of this line but applies to the property below,
        /// telling XPO the key is generated on insert, so callers should not assign it.
        /// </summary>
        int fAccountantKeyId;   [Key(true)]
        public int AccountantKeyId {
            get => fAccountantKeyId;
            set => SetPropertyValue<int>("AccountantKeyId", ref fAccountantKeyId, value);
        }

        string fCode;
        [Size(50)]
        public string Code {
            get => fCode;
            set => SetPropertyValue<string>("Code", ref fCode, value);
        }
        string fDescription;
        [Size(500)]
        public string Description {
            get => fDescription;
            set => SetPropertyValue<string>("Description", ref fDescription, value);
        }
        /// <summary>
        /// Value is kept as text of up to 50 characters, so any numeric use has to parse it.
        /// </summary>
        string fValue;
        [Size(50)]
        public string Value {
            get => fValue;
            set => SetPropertyValue<string>("Value", ref fValue, value);
        }
        /// <summary>
        /// Despite its name, this property holds the AccountTypes object itself rather than an
        /// integer; XPO stores the referenced object's key in the column.
        /// </summary>
        AccountTypes fAccountTypeId;
        [Association(@"AccountantKeysReferencesAccountTypes")]
        public AccountTypes AccountTypeId {
            get => fAccountTypeId;
            set => SetPropertyValue<AccountTypes>("AccountTypeId", ref fAccountTypeId, value);
        }
        AccountantKeysCategories fAccountantKeyCategoryId;
        [Association(@"AccountantKeysReferencesAccountantKeysCategories")]
        public AccountantKeysCategories AccountantKeyCategoryId {
            get => fAccountantKeyCategoryId;
            set => SetPropertyValue<AccountantKeysCategories>("AccountantKeyCategoryId", ref fAccountantKeyCategoryId, value);
        }
        string fTypeCode;
        [Size(10)]
        public string TypeCode {
            get => fTypeCode;
            set => SetPropertyValue<string>("TypeCode", ref fTypeCode, value);
        }
        bool fShowInStoreDayClosure;
        public bool ShowInStoreDayClosure {
            get => fShowInStoreDayClosure;
            set => SetPropertyValue<bool>("ShowInStoreDayClosure", ref fShowInStoreDayClosure, value);
        }
        [Association(@"AccountantStoreKeysReferencesAccountantKeys")]
        public XPCollection<AccountantStoreKeys> AccountantStoreKeysCollection { get { return GetCollection<AccountantStoreKeys>("AccountantStoreKeysCollection"); } }
        /// <summary>
        /// MoneyMovements keeps three separate references to AccountantKeys, and the three
        /// association names (Cause, Source, Destination) are what let XPO pair each reference with
        /// its own collection here. Renaming one on either side breaks that pairing.
        /// </summary>
        [Association(@"MoneyMovementsReferencesAccountantKeys_Cause")]
        public XPCollection<MoneyMovements> MoneyMovementsCollectionCause { get { return GetCollection<MoneyMovements>("MoneyMovementsCollectionCause"); } }
        [Association(@"MoneyMovementsReferencesAccountantKeys_Source")]
        public XPCollection<MoneyMovements> MoneyMovementsCollectionSource { get { return GetCollection<MoneyMovements>("MoneyMovementsCollectionSource"); } }
        [Association(@"MoneyMovementsReferencesAccountantKeys_Destination")]
        public XPCollection<MoneyMovements> MoneyMovementsCollectionDestination { get { return GetCollection<MoneyMovements>("MoneyMovementsCollectionDestination"); } }
        /// <summary>
        /// The three MoneyMovementTypes collections also differ only by association name, and each
        /// mirrors a different AccountantKeys reference in MoneyMovementTypes.
        /// </summary>
        [Association(@"MoneyMovementTypesReferencesAccountantKeys")]
        public XPCollection<MoneyMovementTypes> MoneyMovementTypesCollection { get { return GetCollection<MoneyMovementTypes>("MoneyMovementTypesCollection"); } }
        [Association(@"MoneyMovementTypesReferencesAccountantKeys1")]
        public XPCollection<MoneyMovementTypes> MoneyMovementTypesCollection1 { get { return GetCollection<MoneyMovementTypes>("MoneyMovementTypesCollection1"); } }
        [Association(@"MoneyMovementTypesReferencesAccountantKeys2")]
        public XPCollection<MoneyMovementTypes> MoneyMovementTypesCollection2 { get { return GetCollection<MoneyMovementTypes>("MoneyMovementTypesCollection2"); } }

        public AccountantKeys(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
