/*
 * Stores one kind of product container as an XPO row with a generated integer key and a code.
 * Containers point at it through a one-way reference, so no collection of containers exists here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Kind of product container.
/// </summary>
public class ProductContainerTypes : XPLiteObject {
    public ProductContainerTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductContainerTypeId;
    [Key(true)]
    public int ProductContainerTypeId {
        get { return fProductContainerTypeId; }
        set { SetPropertyValue<int>(nameof(ProductContainerTypeId), ref fProductContainerTypeId, value); }
    }

    /// <summary>
    /// The code is limited to 50 characters by the column size. Nothing here checks that it is
    /// unique.
    /// </summary>
    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
