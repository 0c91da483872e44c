using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Typology of a store customer.
/// </summary>
public class StoreClientTypologies : XPLiteObject {
    public StoreClientTypologies(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreClientTypologyId;
    /// <summary>
    /// The database assigns this identity when a new object is saved.
    /// </summary>
    [Key(true)]
    public int StoreClientTypologyId {
        get { return fStoreClientTypologyId; }
        set { SetPropertyValue<int>(nameof(StoreClientTypologyId), ref fStoreClientTypologyId, value); }
    }
}
