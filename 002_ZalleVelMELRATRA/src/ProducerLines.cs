/*
 * Persistent product line of a producer. It has a generated key, a code, a name and a reference to
 * its Producers row, plus collections of the products and buyer plan products that point to the
 * line.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Product line of a producer.
/// </summary>
public class ProducerLines : XPLiteObject {
    public ProducerLines(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProducerLineId;
    [Key(true)]
    public int ProducerLineId {
        get { return fProducerLineId; }
        set { SetPropertyValue<int>(nameof(ProducerLineId), ref fProducerLineId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    Producers fProducerId;
    /// <summary>
    /// Shares its association name with ProducerLinesCollection on Producers. Setting this
    /// reference therefore makes the line appear in that producer's collection.
    /// </summary>
    [Association("ProducerLinesReferencesProducers")]
    public Producers ProducerId {
        get { return fProducerId; }
        set { SetPropertyValue<Producers>(nameof(ProducerId), ref fProducerId, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// Both collections are read-only and are filled lazily on first access.
    /// </summary>
    [Association("BuyerPlanProductsReferencesProducerLines")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesProducerLines")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
