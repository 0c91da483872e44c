/*
 * Maps one row of a delivery document: the style delivered, its quantities, unit values and links
 * to a store order row. It belongs to a DeliveryDocuments parent through an association, and in
 * turn owns serial-number rows and two independent lists of movements. Setters go through
 * SetPropertyValue, so XPO tracks each change for the next commit.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// One style row of a delivery document, with its quantities and unit prices.
/// </summary>
public class DeliveryDocumentDetails : XPLiteObject {
    public DeliveryDocumentDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    /// <summary>
    /// With Key(true) on a Guid, XPO fills in a new Guid when the object is saved, so the value is
    /// empty on an unsaved instance.
    /// </summary>
    Guid fDeliveryDocumentDetailsId;
    [Key(true)]
    public Guid DeliveryDocumentDetailsId {
        get { return fDeliveryDocumentDetailsId; }
        set { SetPropertyValue<Guid>(nameof(DeliveryDocumentDetailsId), ref fDeliveryDocumentDetailsId, value); }
    }

    DeliveryDocuments fDeliveryDocumentId;
    [Association("DeliveryDocumentDetailsReferencesDeliveryDocuments")]
    public DeliveryDocuments DeliveryDocumentId {
        get { return fDeliveryDocumentId; }
        set { SetPropertyValue<DeliveryDocuments>(nameof(DeliveryDocumentId), ref fDeliveryDocumentId, value); }
    }

    /// <summary>
    /// Sized for 50 characters in the database column.
    /// </summary>
    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    /// <summary>
    /// No Association attribute, so this is a one-way foreign key and Styles gets no back
    /// collection of these rows.
    /// </summary>
    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// Plain integer with no generation or uniqueness check here; callers set the row order.
    /// </summary>
    int fRowId;
    public int RowId {
        get { return fRowId; }
        set { SetPropertyValue<int>(nameof(RowId), ref fRowId, value); }
    }

    decimal fQuantity;
    public decimal Quantity {
        get { return fQuantity; }
        set { SetPropertyValue<decimal>(nameof(Quantity), ref fQuantity, value); }
    }

    decimal fWorkRevealedQuantity;
    public decimal WorkRevealedQuantity {
        get { return fWorkRevealedQuantity; }
        set { SetPropertyValue<decimal>(nameof(WorkRevealedQuantity), ref fWorkRevealedQuantity, value); }
    }

    int? fSeasonId;
    public int? SeasonId {
        get { return fSeasonId; }
        set { SetPropertyValue<int?>(nameof(SeasonId), ref fSeasonId, value); }
    }

    /// <summary>
    /// Nullable, so an unset value is stored as NULL, unlike Price, which defaults to 0.
    /// </summary>
    decimal? fGrossUnitValueVatExcluded;
    public decimal? GrossUnitValueVatExcluded {
        get { return fGrossUnitValueVatExcluded; }
        set { SetPropertyValue<decimal?>(nameof(GrossUnitValueVatExcluded), ref fGrossUnitValueVatExcluded, value); }
    }

    decimal fPrice;
    public decimal Price {
        get { return fPrice; }
        set { SetPropertyValue<decimal>(nameof(Price), ref fPrice, value); }
    }

    /// <summary>
    /// Setting this also adds the row to the matching collection on StoreOrderDetails when XPO
    /// syncs both ends of the association.
    /// </summary>
    StoreOrderDetails fStoreOrderDetailId;
    [Association("DeliveryDocumentDetailsReferencesStoreOrderDetails")]
    public StoreOrderDetails StoreOrderDetailId {
        get { return fStoreOrderDetailId; }
        set { SetPropertyValue<StoreOrderDetails>(nameof(StoreOrderDetailId), ref fStoreOrderDetailId, value); }
    }

    [Association("DeliveryDocumentSNReferencesDeliveryDocumentDetails")]
    public XPCollection<DeliveryDocumentSN> DeliveryDocumentSNCollection {
        get { return GetCollection<DeliveryDocumentSN>(nameof(DeliveryDocumentSNCollection)); }
    }

    /// <summary>
    /// Movements carries two separate references to this class; this list follows one of them and
    /// MovementsCollection1 the other, so one movement may appear in both.
    /// </summary>
    [Association("MovementsReferencesDeliveryDocumentDetails")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesDeliveryDocumentDetails1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }
}
