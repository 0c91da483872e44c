/*
 * Records that a product has a given value for a given feature, as an XPO row with three
 * references. The product, the feature and the feature value each list this row through a named
 * association.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Feature value of a product.
/// </summary>
public class ProductFeatures : XPLiteObject {
    public ProductFeatures(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductFeatureId;
    [Key(true)]
    public int ProductFeatureId {
        get { return fProductFeatureId; }
        set { SetPropertyValue<int>(nameof(ProductFeatureId), ref fProductFeatureId, value); }
    }

    Products fProductId;
    [Association("ProductFeaturesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    Features fFeatureId;
    [Association("ProductFeaturesReferencesFeatures")]
    public Features FeatureId {
        get { return fFeatureId; }
        set { SetPropertyValue<Features>(nameof(FeatureId), ref fFeatureId, value); }
    }

    /// <summary>
    /// The value is held apart from the feature. Nothing here checks that FeatureValueId belongs to
    /// FeatureId, so callers must keep them consistent.
    /// </summary>
    FeatureValues fFeatureValueId;
    [Association("ProductFeaturesReferencesFeatureValues")]
    public FeatureValues FeatureValueId {
        get { return fFeatureValueId; }
        set { SetPropertyValue<FeatureValues>(nameof(FeatureValueId), ref fFeatureValueId, value); }
    }
}
