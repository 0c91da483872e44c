/*
 * Persists one pairing of a store with a producer line, so a store sells several lines by having
 * several rows.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Producer line sold by a store.
/// </summary>
public class StoreProducerLines : XPLiteObject {
    public StoreProducerLines(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreProducerLineId;
    [Key(true)]
    public int StoreProducerLineId {
        get { return fStoreProducerLineId; }
        set { SetPropertyValue<int>(nameof(StoreProducerLineId), ref fStoreProducerLineId, value); }
    }

    /// <summary>
    /// Both references are plain, without associations, so neither end gets a collection of these
    /// rows; to find them, query on these properties.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    ProducerLines fProducerLineId;
    public ProducerLines ProducerLineId {
        get { return fProducerLineId; }
        set { SetPropertyValue<ProducerLines>(nameof(ProducerLineId), ref fProducerLineId, value); }
    }
}
