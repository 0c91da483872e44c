/*
 * Persistent store row of a buyer plan: the store, its cluster, an optional logistic store and a
 * weight ratio, plus the details planned for this row. BuyerPlans skips rows whose WeightRatio is
 * 0 or less when it builds per-store orders and reorder points. When any row has a
 * LogisticStoreId, BuyerPlans groups rows by it instead.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

public class BuyerPlanStores : XPLiteObject, IWeight {
    public BuyerPlanStores(Session session) : base(session) {
    }

    private int fBuyerPlansStoreId;
    [Key(true)]
    public int BuyerPlansStoreId {
        get => fBuyerPlansStoreId;
        set => SetPropertyValue(nameof(BuyerPlansStoreId), ref fBuyerPlansStoreId, value);
    }

    private BuyerPlans fBuyerPlanId;
    [Association("BuyerPlanStoresReferencesBuyerPlans")]
    public BuyerPlans BuyerPlanId {
        get => fBuyerPlanId;
        set => SetPropertyValue(nameof(BuyerPlanId), ref fBuyerPlanId, value);
    }

    private Stores fStoreId;
    [Association("BuyerPlanStoresReferencesStores")]
    public Stores StoreId {
        get => fStoreId;
        set => SetPropertyValue(nameof(StoreId), ref fStoreId, value);
    }

    private short fWeightRatio;
    public short WeightRatio {
        get => fWeightRatio;
        set => SetPropertyValue(nameof(WeightRatio), ref fWeightRatio, value);
    }

    private StoreClusters fStoreClusterId;
    [Association("BuyerPlanStoresReferencesStoreClusters")]
    public StoreClusters StoreClusterId {
        get => fStoreClusterId;
        set => SetPropertyValue(nameof(StoreClusterId), ref fStoreClusterId, value);
    }

    /// <summary>
    /// This uses a different association name from StoreId, so Stores keeps a separate
    /// back-collection for the rows that use it as their logistic store.
    /// </summary>
    private Stores fLogisticStoreId;
    [Association("BuyerPlanStoresReferencesStores1")]
    public Stores LogisticStoreId {
        get => fLogisticStoreId;
        set => SetPropertyValue(nameof(LogisticStoreId), ref fLogisticStoreId, value);
    }


    /// <summary>
    /// Not stored, so it is zero on every new or loaded instance until other code sets it.
    /// </summary>
    [NonPersistent]
    public decimal WeightPercentage { get; set; }


    [Association("BuyerPlanDetailsReferencesBuyerPlanStores")]
    public XPCollection<BuyerPlanDetails> BuyerPlanDetailsCollection {
        get { return GetCollection<BuyerPlanDetails>(nameof(BuyerPlanDetailsCollection)); }
    }

}
