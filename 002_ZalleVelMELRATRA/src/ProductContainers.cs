/*
 * Stores a container of styles as an XPO row keyed by a generated Guid. It carries its type, name,
 * source and delivery stores, timestamps, and optional links to a cause, a location and a goods
 * entrance. Its rows come through the details collection, which XPO fills from
 * ProductContainerDetails rows that reference this container.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Container (for example a pallet) of styles sent from a store to a delivery store.
/// </summary>
public class ProductContainers : XPLiteObject {
    public ProductContainers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fProductContainerId;
    /// <summary>
    /// The Guid key is generated by XPO, so new containers can be identified without a database
    /// round trip for an identity value.
    /// </summary>
    [Key(true)]
    public Guid ProductContainerId {
        get { return fProductContainerId; }
        set { SetPropertyValue<Guid>(nameof(ProductContainerId), ref fProductContainerId, value); }
    }

    /// <summary>
    /// A non-nullable DateTime. Nothing in this class sets it, so an unset time stays
    /// DateTime.MinValue rather than null.
    /// </summary>
    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    ProductContainerTypes fProductContainerTypeId;
    public ProductContainerTypes ProductContainerTypeId {
        get { return fProductContainerTypeId; }
        set { SetPropertyValue<ProductContainerTypes>(nameof(ProductContainerTypeId), ref fProductContainerTypeId, value); }
    }

    string fProductContainerName;
    [Size(100)]
    public string ProductContainerName {
        get { return fProductContainerName; }
        set { SetPropertyValue<string>(nameof(ProductContainerName), ref fProductContainerName, value); }
    }

    /// <summary>
    /// StoreId and DeliveryStoreId are both one-way references to Stores with no association, so a
    /// store has no collection of containers, and nothing stops both from pointing at the same
    /// store.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    Stores fDeliveryStoreId;
    public Stores DeliveryStoreId {
        get { return fDeliveryStoreId; }
        set { SetPropertyValue<Stores>(nameof(DeliveryStoreId), ref fDeliveryStoreId, value); }
    }

    /// <summary>
    /// Like ModifyTime, this is never filled here, so callers must set it or it stays
    /// DateTime.MinValue.
    /// </summary>
    DateTime fCreateTime;
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    /// <summary>
    /// Removing a detail from this collection clears its container reference, but it does not
    /// delete the detail row.
    /// </summary>
    [Association("ProductContainerDetailsReferencesProductContainers")]
    public XPCollection<ProductContainerDetails> ProductContainerDetailsCollection {
        get { return GetCollection<ProductContainerDetails>(nameof(ProductContainerDetailsCollection)); }
    }

    Causes fCauseId;
    /// <summary>
    /// The cause, location and goods entrance links below are named associations, so each of those
    /// classes exposes the containers that point at it.
    /// </summary>
    [Association("ProductContainersReferencesCauses")]
    public Causes CauseId {
        get { return fCauseId; }
        set { SetPropertyValue<Causes>(nameof(CauseId), ref fCauseId, value); }
    }

    Locations fLocationId;
    [Association("ProductContainersReferencesLocations")]
    public Locations LocationId {
        get { return fLocationId; }
        set { SetPropertyValue<Locations>(nameof(LocationId), ref fLocationId, value); }
    }

    EntranceGoods fEntranceGoodsId;
    [Association("ProductContainersReferencesEntranceGoods")]
    public EntranceGoods EntranceGoodsId {
        get { return fEntranceGoodsId; }
        set { SetPropertyValue<EntranceGoods>(nameof(EntranceGoodsId), ref fEntranceGoodsId, value); }
    }
}
