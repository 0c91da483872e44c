/*
 * Holds quantity and value figures keyed by store, year, season, cause group and style, with and
 * without VAT. Each row also carries a warehouse type and the time it was last modified. A unique
 * index over Year, SeasonId, CauseGroupId, StoreId and StyleId allows one row per combination.
 * Code that adds to these figures must therefore find and update the existing row rather than
 * insert a second one.
 */
using DevExpress.Xpo;
using System;


namespace ZalleVel.MELRATRA
{
    public class MovementAggregates : XPLiteObject
    {
        // Fields...
        private int fMovementAggregateId;
        private Stores fStoreId;
        private short fYear;
        private Styles fStyleId;
        private CauseGroups fCauseGroupId;
        private int fQuantity;
        private decimal fValueVatExcluded;
        private decimal fValueVatIncluded;
        private Seasons fSeasonId;
        private DateTime fModifyTime;
        private WarehouseTypes fWarehouseTypeId;

        public MovementAggregates(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int MovementAggregateId
        {
            get { return fMovementAggregateId; }
            set { base.SetPropertyValue(nameof(MovementAggregateId), ref fMovementAggregateId, value); }
        }
        [Association("MovementAggregatesReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { base.SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        /// <summary>
        /// The unique index is declared on Year, with the other four members listed, giving a
        /// five-column key. WarehouseTypeId is not part of it, so two rows that differ only by
        /// warehouse type collide on the index. Year is a short, so values above 32767 cannot be
        /// stored.
        /// </summary>
        [Indexed("SeasonId;CauseGroupId;StoreId;StyleId", Name = "IDX_MovementAggregates_Unique", Unique = true)]
        public short Year
        {
            get { return fYear; }
            set { base.SetPropertyValue(nameof(Year), ref fYear, value); }
        }
        [Association("MovementAggregatesReferencesStyles")]
        public Styles StyleId
        {
            get { return fStyleId; }
            set { base.SetPropertyValue(nameof(StyleId), ref fStyleId, value); }
        }
        [Association("MovementAggregatesReferencesCauseGroups")]
        public CauseGroups CauseGroupId
        {
            get { return fCauseGroupId; }
            set { base.SetPropertyValue(nameof(CauseGroupId), ref fCauseGroupId, value); }
        }
        /// <summary>
        /// Quantity is an int with no sign check here.
        /// </summary>
        public int Quantity
        {
            get { return fQuantity; }
            set { base.SetPropertyValue(nameof(Quantity), ref fQuantity, value); }
        }
        /// <summary>
        /// Both VAT figures are stored independently. Nothing in this class derives one from the
        /// other, so callers have to keep them consistent.
        /// </summary>
        public decimal ValueVatExcluded
        {
            get { return fValueVatExcluded; }
            set { base.SetPropertyValue(nameof(ValueVatExcluded), ref fValueVatExcluded, value); }
        }
        public decimal ValueVatIncluded
        {
            get { return fValueVatIncluded; }
            set { base.SetPropertyValue(nameof(ValueVatIncluded), ref fValueVatIncluded, value); }
        }
        [Association("MovementAggregatesReferencesSeasons")]
        public Seasons SeasonId
        {
            get { return fSeasonId; }
            set { base.SetPropertyValue(nameof(SeasonId), ref fSeasonId, value); }
        }
        /// <summary>
        /// Nothing in this class updates ModifyTime; whoever changes the figures has to set it.
        /// </summary>
        public DateTime ModifyTime
        {
            get { return fModifyTime; }
            set { base.SetPropertyValue(nameof(ModifyTime), ref fModifyTime, value); }
        }
        [Association("MovementAggregatesReferencesWarehouseTypes")]
        public WarehouseTypes WarehouseTypeId
        {
            get { return fWarehouseTypeId; }
            set { base.SetPropertyValue(nameof(WarehouseTypeId), ref fWarehouseTypeId, value); }
        }
    }

}
