/*
 * Stores one image of a product as an XPO row: the full image, an icon, a name, a default flag and
 * an optional color. It belongs to a product through a named association, while the color is a
 * one-way reference with no collection on Colors.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Image of a product, optionally for one color.
/// </summary>
public class ProductImages : XPLiteObject {
    public ProductImages(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductImageId;
    [Key(true)]
    public int ProductImageId {
        get { return fProductImageId; }
        set { SetPropertyValue<int>(nameof(ProductImageId), ref fProductImageId, value); }
    }

    Products fProductId;
    [Association("ProductImagesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    /// <summary>
    /// Both byte arrays map to unlimited columns and are not marked Delayed, so each one is read
    /// whenever the row is loaded.
    /// </summary>
    byte[] fProductImage;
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
    /// Nothing in this class ensures that only one image of a product has IsDefault set, so a
    /// product can have none or several.
    /// </summary>
    bool fIsDefault;
    public bool IsDefault {
        get { return fIsDefault; }
        set { SetPropertyValue<bool>(nameof(IsDefault), ref fIsDefault, value); }
    }

    /// <summary>
    /// ModifyTime is never updated here, so it changes only when a caller sets it.
    /// </summary>
    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// When the color is null, the image is not tied to a color.
    /// </summary>
    Colors fColorId;
    public Colors ColorId {
        get { return fColorId; }
        set { SetPropertyValue<Colors>(nameof(ColorId), ref fColorId, value); }
    }
}
