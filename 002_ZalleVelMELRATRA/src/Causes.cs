/*
 * Persists a stock-movement cause: its name, a sign, the group and warehouse type it belongs to,
 * several boolean switches, and filter, type and external-code strings. The cause is the one side
 * of many associations. Each XPCollection here loads the rows on another class whose reference
 * property carries the same association name, so movements, delivery documents, product
 * containers, delivery causes and default causes all reach a cause through a foreign key to
 * CauseId. Where a class points at causes in several roles, as DefaultCauses and DeliveryCauses
 * do, each role has its own association name and its own collection.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class Causes : XPLiteObject
    {
        int fCauseId;
        /// <summary>
        /// The database assigns CauseId on the first save, and the collections below match rows by
        /// this key.
        /// </summary>
        [Key(true)]
        public int CauseId
        {
            get { return fCauseId; }
            set { SetPropertyValue<int>(nameof(CauseId), ref fCauseId, value); }
        }
        string fName;
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }
        /// <summary>
        /// CauseSign is stored apart from the per-stock signs of the CauseGroups row, and nothing
        /// here keeps the two consistent.
        /// </summary>
        short fCauseSign;
        public short CauseSign
        {
            get { return fCauseSign; }
            set { SetPropertyValue<short>(nameof(CauseSign), ref fCauseSign, value); }
        }
        ZalleVel.MELRATRA.CauseGroups fCauseGroupId;
        /// <summary>
        /// Pairs with CauseGroups.CausesCollection, so setting this reference also updates that
        /// collection once it is loaded; null leaves the cause without a group.
        /// </summary>
        [Association("CausesReferencesCauseGroups")]
        public ZalleVel.MELRATRA.CauseGroups CauseGroupId
        {
            get { return fCauseGroupId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.CauseGroups>(nameof(CauseGroupId), ref fCauseGroupId, value); }
        }
        bool fIsSystemReserved;
        public bool IsSystemReserved
        {
            get { return fIsSystemReserved; }
            set { SetPropertyValue<bool>(nameof(IsSystemReserved), ref fIsSystemReserved, value); }
        }
        bool fIsEnabled;
        public bool IsEnabled
        {
            get { return fIsEnabled; }
            set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
        }
        string fRelatedEntityFilter;
        /// <summary>
        /// The column holds at most two characters, while RelatedEntityType below allows fifty;
        /// they are separate columns with no link enforced here.
        /// </summary>
        [Size(2)]
        public string RelatedEntityFilter
        {
            get { return fRelatedEntityFilter; }
            set { SetPropertyValue<string>(nameof(RelatedEntityFilter), ref fRelatedEntityFilter, value); }
        }
        bool fIsManualMovementAllowed;
        public bool IsManualMovementAllowed
        {
            get { return fIsManualMovementAllowed; }
            set { SetPropertyValue<bool>(nameof(IsManualMovementAllowed), ref fIsManualMovementAllowed, value); }
        }
        string fRelatedEntityType;
        [Size(50)]
        public string RelatedEntityType
        {
            get { return fRelatedEntityType; }
            set { SetPropertyValue<string>(nameof(RelatedEntityType), ref fRelatedEntityType, value); }
        }
        string fExternalCode;
        [Size(50)]
        public string ExternalCode
        {
            get { return fExternalCode; }
            set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
        }
        ZalleVel.MELRATRA.WarehouseTypes fWarehouseTypeId;
        /// <summary>
        /// Stored as a foreign key to the WarehouseTypes key; null leaves the cause without a
        /// warehouse type.
        /// </summary>
        [Association("CausesReferencesWarehouseTypes")]
        public ZalleVel.MELRATRA.WarehouseTypes WarehouseTypeId
        {
            get { return fWarehouseTypeId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.WarehouseTypes>(nameof(WarehouseTypeId), ref fWarehouseTypeId, value); }
        }
        bool fIsAuthorizationRequired;
        public bool IsAuthorizationRequired
        {
            get { return fIsAuthorizationRequired; }
            set { SetPropertyValue<bool>(nameof(IsAuthorizationRequired), ref fIsAuthorizationRequired, value); }
        }

        /// <summary>
        /// Association names are matched exactly, so this collection and its DefaultCauses
        /// reference must both keep the name DefaultCausesOutCorrectionCauseId.
        /// </summary>
        [Association("DefaultCausesOutCorrectionCauseId", typeof(ZalleVel.MELRATRA.DefaultCauses))]
        public XPCollection<ZalleVel.MELRATRA.DefaultCauses> DefaultCausesOutCorrectionCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.DefaultCauses>(nameof(DefaultCausesOutCorrectionCollection)); }
        }

        [Association("DeliveryCausesReferencesCauses")]
        public XPCollection<ZalleVel.MELRATRA.DeliveryCauses> DeliveryCausesCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.DeliveryCauses>(nameof(DeliveryCausesCollection)); }
        }

        /// <summary>
        /// The 1 suffix marks a different association name. This collection therefore holds the
        /// delivery causes that point here through a different reference property than
        /// DeliveryCausesCollection uses, and one row can appear in both.
        /// </summary>
        [Association("DeliveryCausesReferencesCauses1")]
        public XPCollection<ZalleVel.MELRATRA.DeliveryCauses> DeliveryCausesCollection1
        {
            get { return GetCollection<ZalleVel.MELRATRA.DeliveryCauses>(nameof(DeliveryCausesCollection1)); }
        }

        [Association("DeliveryDocumentsReferencesCauses")]
        public XPCollection<ZalleVel.MELRATRA.DeliveryDocuments> DeliveryDocumentsCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); }
        }

        [Association("MovementsReferencesCauses")]
        public XPCollection<ZalleVel.MELRATRA.Movements> MovementsCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.Movements>(nameof(MovementsCollection)); }
        }

        [Association("ProductContainersReferencesCauses")]
        public XPCollection<ZalleVel.MELRATRA.ProductContainers> ProductContainersCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.ProductContainers>(nameof(ProductContainersCollection)); }
        }

        /// <summary>
        /// These four DefaultCauses collections, plus the out-correction one above, each follow a
        /// separate reference on DefaultCauses, so the same default-causes row may be listed under
        /// several of them.
        /// </summary>
        [Association("DefaultCausesReferencesCauses")]
        public XPCollection<ZalleVel.MELRATRA.DefaultCauses> DefaultCausesCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.DefaultCauses>(nameof(DefaultCausesCollection)); }
        }

        [Association("DefaultCausesReferencesCauses1")]
        public XPCollection<ZalleVel.MELRATRA.DefaultCauses> DefaultCausesCollection1
        {
            get { return GetCollection<ZalleVel.MELRATRA.DefaultCauses>(nameof(DefaultCausesCollection1)); }
        }

        [Association("DefaultCausesReferencesCauses2")]
        public XPCollection<ZalleVel.MELRATRA.DefaultCauses> DefaultCausesCollection2
        {
            get { return GetCollection<ZalleVel.MELRATRA.DefaultCauses>(nameof(DefaultCausesCollection2)); }
        }

        [Association("DefaultCausesReferencesCauses3")]
        public XPCollection<ZalleVel.MELRATRA.DefaultCauses> DefaultCausesCollection3
        {
            get { return GetCollection<ZalleVel.MELRATRA.DefaultCauses>(nameof(DefaultCausesCollection3)); }
        }

        public Causes(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

        /// <summary>
        /// Returns Name, and so null for an unnamed cause.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
