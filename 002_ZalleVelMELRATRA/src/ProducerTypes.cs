/*
 * Persistent producer kind that holds only a generated integer key and no other column.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Kind of producer.
/// </summary>
public class ProducerTypes : XPLiteObject {
    public ProducerTypes(Session session) : base(session) { }

    /// <summary>
    /// Only calls the base, so a new object's key stays 0 until it is saved.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProducerTypeId;
    [Key(true)]
    public int ProducerTypeId {
        get { return fProducerTypeId; }
        set { SetPropertyValue<int>(nameof(ProducerTypeId), ref fProducerTypeId, value); }
    }
}
