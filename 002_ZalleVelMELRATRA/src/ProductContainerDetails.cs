/*
 * Stores one row of a product container: the style it holds, its quantity and a row number. It
 * belongs to a container through a named association and can also be tied to a store order detail.
 * The style reference has no association, so no back collection exists on Styles.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Row of a product container: a style and its quantity.
/// </summary>
public class ProductContainerDetails : XPLiteObject {
    public ProductContainerDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductContainerDetailId;
    [Key(true)]
    public int ProductContainerDetailId {
        get { return fProductContainerDetailId; }
        set { SetPropertyValue<int>(nameof(ProductContainerDetailId), ref fProductContainerDetailId, value); }
    }

    ProductContainers fProductContainerId;
    /// <summary>
    /// This is the many side of the container's details collection, so setting it moves the row
    /// into that container's list.
    /// </summary>
    [Association("ProductContainerDetailsReferencesProductContainers")]
    public ProductContainers ProductContainerId {
        get { return fProductContainerId; }
        set { SetPropertyValue<ProductContainers>(nameof(ProductContainerId), ref fProductContainerId, value); }
    }

    /// <summary>
    /// A one-way reference: without an association, Styles gets no collection of container rows.
    /// </summary>
    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// The quantity is a decimal, so fractional amounts are kept as given, and nothing here rejects
    /// zero or negative values.
    /// </summary>
    decimal fQuantity;
    public decimal Quantity {
        get { return fQuantity; }
        set { SetPropertyValue<decimal>(nameof(Quantity), ref fQuantity, value); }
    }

    /// <summary>
    /// A plain number kept beside the generated key. Nothing in this class assigns it or checks
    /// that it is unique, so callers decide its order.
    /// </summary>
    int fRowId;
    public int RowId {
        get { return fRowId; }
        set { SetPropertyValue<int>(nameof(RowId), ref fRowId, value); }
    }

    StoreOrderDetails fStoreOrderDetailId;
    /// <summary>
    /// The link to a store order detail is optional and is left null unless it is assigned.
    /// </summary>
    [Association("ProductContainerDetailsReferencesStoreOrderDetails")]
    public StoreOrderDetails StoreOrderDetailId {
        get { return fStoreOrderDetailId; }
        set { SetPropertyValue<StoreOrderDetails>(nameof(StoreOrderDetailId), ref fStoreOrderDetailId, value); }
    }
}
