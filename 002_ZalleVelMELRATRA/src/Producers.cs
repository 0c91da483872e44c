/*
 * Persistent producer record with a generated key, a code and a name. Association collections hold
 * its product lines and the buyer plans that reference it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Producer, with its product lines.
/// </summary>
public class Producers : XPLiteObject {
    public Producers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProducerId;
    [Key(true)]
    public int ProducerId {
        get { return fProducerId; }
        set { SetPropertyValue<int>(nameof(ProducerId), ref fProducerId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// Other end of ProducerLines.ProducerId; adding a line here sets that line's ProducerId to
    /// this producer.
    /// </summary>
    [Association("ProducerLinesReferencesProducers")]
    public XPCollection<ProducerLines> ProducerLinesCollection {
        get { return GetCollection<ProducerLines>(nameof(ProducerLinesCollection)); }
    }

    /// <summary>
    /// Has no setter; membership changes go through the collection or through the BuyerPlans
    /// reference.
    /// </summary>
    [Association("BuyerPlansReferencesProducers")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }
}
