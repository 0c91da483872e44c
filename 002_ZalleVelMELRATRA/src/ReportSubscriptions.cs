/*
 * Persists a report subscription with an identity key and a link to a store cluster. Its
 * association name must match the collection on StoreClusters, so assigning StoreClusterId also
 * places the row in that cluster's list.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Report subscription of a store cluster.
/// </summary>
public class ReportSubscriptions : XPLiteObject {
    public ReportSubscriptions(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fReportSubscriptionId;
    [Key(true)]
    public int ReportSubscriptionId {
        get { return fReportSubscriptionId; }
        set { SetPropertyValue<int>(nameof(ReportSubscriptionId), ref fReportSubscriptionId, value); }
    }

    StoreClusters fStoreClusterId;
    [Association("ReportSubscriptionsReferencesStoreClusters")]
    public StoreClusters StoreClusterId {
        get { return fStoreClusterId; }
        set { SetPropertyValue<StoreClusters>(nameof(StoreClusterId), ref fStoreClusterId, value); }
    }
}
