/*
 * Maps an image of a buyer plan product: the full image and a smaller icon as unlimited-size
 * binary columns, plus a flag marking the default image.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Image of a buyer plan product.
/// </summary>
public class BuyerPlanImages : XPLiteObject {
    public BuyerPlanImages(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fBuyerPlanImageId;
    [Key(true)]
    public int BuyerPlanImageId {
        get { return fBuyerPlanImageId; }
        set { SetPropertyValue<int>(nameof(BuyerPlanImageId), ref fBuyerPlanImageId, value); }
    }

    BuyerPlanProducts fBuyerPlanProductId;
    [Association("BuyerPlanImagesReferencesBuyerPlanProducts")]
    public BuyerPlanProducts BuyerPlanProductId {
        get { return fBuyerPlanProductId; }
        set { SetPropertyValue<BuyerPlanProducts>(nameof(BuyerPlanProductId), ref fBuyerPlanProductId, value); }
    }

    byte[] fProductImage;
    /// <summary>
    /// SizeAttribute.Unlimited maps to a large-object column, and the property is not delayed, so
    /// the whole byte array loads with the object; listing many images loads every image.
    /// </summary>
    [Size(SizeAttribute.Unlimited)]
    public byte[] ProductImage {
        get { return fProductImage; }
        set { SetPropertyValue<byte[]>(nameof(ProductImage), ref fProductImage, value); }
    }

    byte[] fProductImageIcon;
    [Size(SizeAttribute.Unlimited)]
    public byte[] ProductImageIcon {
        get { return fProductImageIcon; }
        set { SetPropertyValue<byte[]>(nameof(ProductImageIcon), ref fProductImageIcon, value); }
    }

    /// <summary>
    /// Nothing here keeps IsDefault unique per product; several images, or none, may carry it.
    /// </summary>
    bool fIsDefault;
    public bool IsDefault {
        get { return fIsDefault; }
        set { SetPropertyValue<bool>(nameof(IsDefault), ref fIsDefault, value); }
    }
}
