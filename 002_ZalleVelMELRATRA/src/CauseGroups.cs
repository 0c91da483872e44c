/*
 * Persists a cause group row through XPO. Each row has an auto-numbered key, a display name, a
 * unique three-character code and seven short-valued stock sign columns, one per stock kind.
 * Causes and MovementAggregates rows point at a group, and the two collections here load those
 * rows through the association names they share with the reference properties on the other side.
 * As an XPLiteObject it carries no optimistic-lock or deferred-deletion columns, so deleting a
 * group removes its row.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class CauseGroups : XPLiteObject
    {
        int fCauseGroupId;
        /// <summary>
        /// Key(true) lets the database generate the value on the first save; until then a new
        /// object holds 0.
        /// </summary>
        [Key(true)]
        public int CauseGroupId
        {
            get { return fCauseGroupId; }
            set { SetPropertyValue<int>(nameof(CauseGroupId), ref fCauseGroupId, value); }
        }
        string fName;
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }
        string fCode;
        /// <summary>
        /// The unique index makes the database reject a second group with the same Code when the
        /// change is committed, and Size(3) limits the column to three characters.
        /// </summary>
        [Indexed(Name = "IdxCauseGroups_Code", Unique = true), Size(3)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
        }
        /// <summary>
        /// Each of the seven sign fields is a plain short. Nothing in this class limits them to
        /// particular values, so whatever the caller stores is saved as is.
        /// </summary>
        short fCommercialStockSign;
        public short CommercialStockSign
        {
            get { return fCommercialStockSign; }
            set { SetPropertyValue<short>(nameof(CommercialStockSign), ref fCommercialStockSign, value); }
        }
        short fAvailableStockSign;
        public short AvailableStockSign
        {
            get { return fAvailableStockSign; }
            set { SetPropertyValue<short>(nameof(AvailableStockSign), ref fAvailableStockSign, value); }
        }
        short fNotAvailableStockSign;
        public short NotAvailableStockSign
        {
            get { return fNotAvailableStockSign; }
            set { SetPropertyValue<short>(nameof(NotAvailableStockSign), ref fNotAvailableStockSign, value); }
        }
        short fDefectiveStockSign;
        public short DefectiveStockSign
        {
            get { return fDefectiveStockSign; }
            set { SetPropertyValue<short>(nameof(DefectiveStockSign), ref fDefectiveStockSign, value); }
        }
        short fReservedStockSign;
        public short ReservedStockSign
        {
            get { return fReservedStockSign; }
            set { SetPropertyValue<short>(nameof(ReservedStockSign), ref fReservedStockSign, value); }
        }
        short fTransitStockSign;
        public short TransitStockSign
        {
            get { return fTransitStockSign; }
            set { SetPropertyValue<short>(nameof(TransitStockSign), ref fTransitStockSign, value); }
        }
        short fWreckedStockSign;
        public short WreckedStockSign
        {
            get { return fWreckedStockSign; }
            set { SetPropertyValue<short>(nameof(WreckedStockSign), ref fWreckedStockSign, value); }
        }

        /// <summary>
        /// The association name and the explicit element type must match Causes.CauseGroupId for
        /// XPO to load every cause that references this group; the collection is built on first
        /// access.
        /// </summary>
        [Association("CausesReferencesCauseGroups", typeof(ZalleVel.MELRATRA.Causes))]
        public XPCollection<ZalleVel.MELRATRA.Causes> CausesCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.Causes>(nameof(CausesCollection)); }
        }

        /// <summary>
        /// Filled from MovementAggregates rows whose reference carries the same association name;
        /// here the element type comes from the generic argument.
        /// </summary>
        [Association("MovementAggregatesReferencesCauseGroups")]
        public XPCollection<ZalleVel.MELRATRA.MovementAggregates> MovementAggregatesCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.MovementAggregates>(nameof(MovementAggregatesCollection)); }
        }

        public CauseGroups(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

        /// <summary>
        /// Returns Name, which is null until a name is set, so anything that displays the object
        /// shows nothing for an unnamed group.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
