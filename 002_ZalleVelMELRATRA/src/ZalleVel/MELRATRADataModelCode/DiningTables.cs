/*
 * Persistent XPO record for a dining table's current state: whether it is occupied, when its order
 * started, the running total, the ordered products as a JSON string, notes, and update and lock
 * times. It sits in a separate namespace and refers to its store only by an integer, not through
 * an association.
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRADataModelCode {
    public class DiningTables : XPLiteObject {
        int fDiningTableId;   [Key(true)]
        public int DiningTableId {
            get => fDiningTableId;
            set => SetPropertyValue<int>("DiningTableId", ref fDiningTableId, value);
        }

        DateTime? fOrderStartTime;
        public DateTime? OrderStartTime {
            get => fOrderStartTime;
            set => SetPropertyValue<DateTime?>("OrderStartTime", ref fOrderStartTime, value);
        }
        decimal? fTotalPrice;
        public decimal? TotalPrice {
            get => fTotalPrice;
            set => SetPropertyValue<decimal?>("TotalPrice", ref fTotalPrice, value);
        }
        /// <summary>
        /// The products are held as one JSON text value; this class neither parses it nor keeps it
        /// in step with TotalPrice.
        /// </summary>
        string fProductsJson;
        public string ProductsJson {
            get => fProductsJson;
            set => SetPropertyValue<string>("ProductsJson", ref fProductsJson, value);
        }
        bool? fIsOccupied;
        public bool? IsOccupied {
            get => fIsOccupied;
            set => SetPropertyValue<bool?>("IsOccupied", ref fIsOccupied, value);
        }
        DateTime? fLastUpdateTime;
        public DateTime? LastUpdateTime {
            get => fLastUpdateTime;
            set => SetPropertyValue<DateTime?>("LastUpdateTime", ref fLastUpdateTime, value);
        }
        string fNotes;
        public string Notes {
            get => fNotes;
            set => SetPropertyValue<string>("Notes", ref fNotes, value);
        }
        string fName;
        public string Name {
            get => fName;
            set => SetPropertyValue<string>("Name", ref fName, value);
        }
        /// <summary>
        /// StoreId is a plain int, so XPO keeps no link to a Stores object and nothing here checks
        /// that the number exists.
        /// </summary>
        int fStoreId;
        public int StoreId {
            get => fStoreId;
            set => SetPropertyValue<int>("StoreId", ref fStoreId, value);
        }
        /// <summary>
        /// LockTime is only stored here; nothing in this class reads, sets or clears it.
        /// </summary>
        DateTime? fLockTime;
        public DateTime? LockTime {
            get => fLockTime;
            set => SetPropertyValue<DateTime?>("LockTime", ref fLockTime, value);
        }

        public DiningTables(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
