/*
 * Maps one row linking a promotion to a store, keyed by the pair of their integer ids. The row
 * also carries that store's own enabled flag, date range, seven weekday flags and a nullable
 * download time. The two reference properties tie the row into XPO associations, so the row
 * appears in Promotions.PromotionStoresCollection and in the matching collection on the store
 * side. The key is a separate persistent struct that is not generated automatically. Callers must
 * fill in both key parts before the row is committed.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// XPLiteObject adds no deferred-deletion or optimistic-lock columns, so deleting an instance
    /// removes its row at commit. Concurrent edits to the same row are not detected through a lock
    /// field.
    /// </summary>
    public class PromotionStores : XPLiteObject
    {
        /// <summary>
        /// XPO calls this constructor both when it loads existing rows and when code creates new
        /// ones. The instance belongs to that session, and any Promotions or Stores assigned to it
        /// must come from the same session.
        /// </summary>
        public PromotionStores(Session session) : base(session)
        {
        }

        /// <summary>
        /// XPO runs AfterConstruction only for newly created objects, not for loaded ones. Because
        /// nothing is set here, a new row starts with false flags, DateTime.MinValue dates and a
        /// null DownloadTime.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        bool fIsEnabled;
        public bool IsEnabled
        {
            get
            {
                return fIsEnabled;
            }
            set
            {
                // SetPropertyValue stores the value and raises the change notification only when
                // the value differs from the current one. The string argument must match the
                // property name.
                SetPropertyValue<bool>("IsEnabled", ref fIsEnabled, value);
            }
        }
        DateTime fLastUpdateTime;
        public DateTime LastUpdateTime
        {
            get
            {
                return fLastUpdateTime;
            }
            set
            {
                SetPropertyValue<DateTime>("LastUpdateTime", ref fLastUpdateTime, value);
            }
        }
        /// <summary>
        /// StartDate and EndDate can be set in either order, and nothing here checks that StartDate
        /// is on or before EndDate.
        /// </summary>
        DateTime fStartDate;
        public DateTime StartDate
        {
            get
            {
                return fStartDate;
            }
            set
            {
                SetPropertyValue<DateTime>("StartDate", ref fStartDate, value);
            }
        }
        DateTime fEndDate;
        public DateTime EndDate
        {
            get
            {
                return fEndDate;
            }
            set
            {
                SetPropertyValue<DateTime>("EndDate", ref fEndDate, value);
            }
        }
        /// <summary>
        /// The seven WeekDay flags are independent booleans, and nothing here requires any of them
        /// to be true. This class does not say which weekday each number stands for.
        /// </summary>
        bool fWeekDay1Enabled;
        public bool WeekDay1Enabled
        {
            get
            {
                return fWeekDay1Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay1Enabled", ref fWeekDay1Enabled, value);
            }
        }
        bool fWeekDay2Enabled;
        public bool WeekDay2Enabled
        {
            get
            {
                return fWeekDay2Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay2Enabled", ref fWeekDay2Enabled, value);
            }
        }
        bool fWeekDay3Enabled;
        public bool WeekDay3Enabled
        {
            get
            {
                return fWeekDay3Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay3Enabled", ref fWeekDay3Enabled, value);
            }
        }
        bool fWeekDay4Enabled;
        public bool WeekDay4Enabled
        {
            get
            {
                return fWeekDay4Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay4Enabled", ref fWeekDay4Enabled, value);
            }
        }
        bool fWeekDay5Enabled;
        public bool WeekDay5Enabled
        {
            get
            {
                return fWeekDay5Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay5Enabled", ref fWeekDay5Enabled, value);
            }
        }
        bool fWeekDay6Enabled;
        public bool WeekDay6Enabled
        {
            get
            {
                return fWeekDay6Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay6Enabled", ref fWeekDay6Enabled, value);
            }
        }
        bool fWeekDay7Enabled;
        public bool WeekDay7Enabled
        {
            get
            {
                return fWeekDay7Enabled;
            }
            set
            {
                SetPropertyValue<bool>("WeekDay7Enabled", ref fWeekDay7Enabled, value);
            }
        }
        /// <summary>
        /// This Guid is neither the key nor generated. It stays Guid.Empty unless a caller assigns
        /// it.
        /// </summary>
        Guid fPromotionStoreGuid;
        public Guid PromotionStoreGuid
        {
            get
            {
                return fPromotionStoreGuid;
            }
            set
            {
                SetPropertyValue<Guid>("PromotionStoreGuid", ref fPromotionStoreGuid, value);
            }
        }
        Promotions fPromotionId;
        /// <summary>
        /// The association name pairs this reference with Promotions.PromotionStoresCollection.
        /// Assigning a promotion therefore also places this row in that promotion's collection.
        /// </summary>
        [Association(@"PromotionStoresReferencesPromotions")]
        public Promotions PromotionId
        {
            get
            {
                return fPromotionId;
            }
            set
            {
                SetPropertyValue<Promotions>("PromotionId", ref fPromotionId, value);
            }
        }
        Stores fStoreId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on Stores, keeping both
        /// sides in step when the store is assigned.
        /// </summary>
        [Association(@"PromotionStoresReferencesStores")]
        public Stores StoreId
        {
            get
            {
                return fStoreId;
            }
            set
            {
                SetPropertyValue<Stores>("StoreId", ref fStoreId, value);
            }
        }
        /// <summary>
        /// A null value means no download time has been recorded. That differs from the
        /// non-nullable dates, which default to DateTime.MinValue.
        /// </summary>
        DateTime? fDownloadTime;
        public DateTime? DownloadTime
        {
            get
            {
                return fDownloadTime;
            }
            set
            {
                SetPropertyValue<DateTime?>("DownloadTime", ref fDownloadTime, value);
            }
        }
        [Key]
        [Persistent]
        public CompoundKey1Struct CompoundKey1;
        /// <summary>
        /// Each struct member carries an explicit persistent column name: PromotionId and StoreId,
        /// the same names used by the two reference properties above.
        /// </summary>
        public struct CompoundKey1Struct
        {
            [Persistent("PromotionId")]
            public int PromotionId { get; set; }
            [Persistent("StoreId")]
            public int StoreId { get; set; }
        }
    }
}
