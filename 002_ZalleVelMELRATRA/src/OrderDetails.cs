/*
 * Maps one row of a customer order: the style and copies of its code, name, barcode and unit,
 * followed by quantities, unit and row values, VAT, states and notes. Every setter only stores the
 * value through SetPropertyValue; nothing here derives one amount from another, so callers must
 * keep quantities, values and VAT consistent. Each row belongs to an Orders parent and owns
 * discount rows and order action detail rows through associations. The Guid key is filled in by
 * XPO on save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Row of a customer order.
/// </summary>
public class OrderDetails : XPLiteObject {
    public OrderDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fOrderDetailId;
    [Key(true)]
    public Guid OrderDetailId {
        get { return fOrderDetailId; }
        set { SetPropertyValue<Guid>(nameof(OrderDetailId), ref fOrderDetailId, value); }
    }

    /// <summary>
    /// Setting this places the row in the parent's OrderDetailsCollection through the shared
    /// association.
    /// </summary>
    Orders fOrderId;
    [Association("OrderDetailsReferencesOrders")]
    public Orders OrderId {
        get { return fOrderId; }
        set { SetPropertyValue<Orders>(nameof(OrderId), ref fOrderId, value); }
    }

    /// <summary>
    /// A nullable short, so row numbers range from -32768 to 32767 and may be left NULL.
    /// </summary>
    short? fOrderDetailRowNumber;
    public short? OrderDetailRowNumber {
        get { return fOrderDetailRowNumber; }
        set { SetPropertyValue<short?>(nameof(OrderDetailRowNumber), ref fOrderDetailRowNumber, value); }
    }

    /// <summary>
    /// String properties without a Size attribute use XPO's default column size of 100 characters.
    /// </summary>
    string fRowType;
    public string RowType {
        get { return fRowType; }
        set { SetPropertyValue<string>(nameof(RowType), ref fRowType, value); }
    }

    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// Code and name are stored on the row itself, so later changes to the style do not alter them.
    /// </summary>
    string fProductCode;
    [Size(50)]
    public string ProductCode {
        get { return fProductCode; }
        set { SetPropertyValue<string>(nameof(ProductCode), ref fProductCode, value); }
    }

    string fProductName;
    [Size(500)]
    public string ProductName {
        get { return fProductName; }
        set { SetPropertyValue<string>(nameof(ProductName), ref fProductName, value); }
    }

    string fBarcode;
    public string Barcode {
        get { return fBarcode; }
        set { SetPropertyValue<string>(nameof(Barcode), ref fBarcode, value); }
    }

    string fUnitOfMeasureName;
    public string UnitOfMeasureName {
        get { return fUnitOfMeasureName; }
        set { SetPropertyValue<string>(nameof(UnitOfMeasureName), ref fUnitOfMeasureName, value); }
    }

    decimal fOrderedQuantity;
    public decimal OrderedQuantity {
        get { return fOrderedQuantity; }
        set { SetPropertyValue<decimal>(nameof(OrderedQuantity), ref fOrderedQuantity, value); }
    }

    /// <summary>
    /// Nullable, unlike OrderedQuantity and DeliveredQuantity, so an unapproved row can be told
    /// apart from one approved at zero.
    /// </summary>
    decimal? fApprovedQuantity;
    public decimal? ApprovedQuantity {
        get { return fApprovedQuantity; }
        set { SetPropertyValue<decimal?>(nameof(ApprovedQuantity), ref fApprovedQuantity, value); }
    }

    decimal fDeliveredQuantity;
    public decimal DeliveredQuantity {
        get { return fDeliveredQuantity; }
        set { SetPropertyValue<decimal>(nameof(DeliveredQuantity), ref fDeliveredQuantity, value); }
    }

    /// <summary>
    /// Setting this does not recompute NetRowValueVatIncluded or VatValue; each amount is stored
    /// only as given.
    /// </summary>
    decimal? fGrossUnitValueVatIncluded;
    public decimal? GrossUnitValueVatIncluded {
        get { return fGrossUnitValueVatIncluded; }
        set { SetPropertyValue<decimal?>(nameof(GrossUnitValueVatIncluded), ref fGrossUnitValueVatIncluded, value); }
    }

    decimal fDiscountValue;
    public decimal DiscountValue {
        get { return fDiscountValue; }
        set { SetPropertyValue<decimal>(nameof(DiscountValue), ref fDiscountValue, value); }
    }

    decimal? fNetRowValueVatIncluded;
    public decimal? NetRowValueVatIncluded {
        get { return fNetRowValueVatIncluded; }
        set { SetPropertyValue<decimal?>(nameof(NetRowValueVatIncluded), ref fNetRowValueVatIncluded, value); }
    }

    /// <summary>
    /// The Vats reference and the VatRate and VatValue copies are separate columns, so editing the
    /// Vats row does not change rates already on order rows.
    /// </summary>
    Vats fVatId;
    public Vats VatId {
        get { return fVatId; }
        set { SetPropertyValue<Vats>(nameof(VatId), ref fVatId, value); }
    }

    decimal fVatRate;
    public decimal VatRate {
        get { return fVatRate; }
        set { SetPropertyValue<decimal>(nameof(VatRate), ref fVatRate, value); }
    }

    decimal fVatValue;
    public decimal VatValue {
        get { return fVatValue; }
        set { SetPropertyValue<decimal>(nameof(VatValue), ref fVatValue, value); }
    }

    string fPrintType;
    public string PrintType {
        get { return fPrintType; }
        set { SetPropertyValue<string>(nameof(PrintType), ref fPrintType, value); }
    }

    string fOperationType;
    public string OperationType {
        get { return fOperationType; }
        set { SetPropertyValue<string>(nameof(OperationType), ref fOperationType, value); }
    }

    DetailSaleState fSaleState;
    public DetailSaleState SaleState {
        get { return fSaleState; }
        set { SetPropertyValue<DetailSaleState>(nameof(SaleState), ref fSaleState, value); }
    }

    /// <summary>
    /// Plain integers stored as given; this class neither checks nor assigns them.
    /// </summary>
    int fActionIndex;
    public int ActionIndex {
        get { return fActionIndex; }
        set { SetPropertyValue<int>(nameof(ActionIndex), ref fActionIndex, value); }
    }

    int fActionIndexRowNumber;
    public int ActionIndexRowNumber {
        get { return fActionIndexRowNumber; }
        set { SetPropertyValue<int>(nameof(ActionIndexRowNumber), ref fActionIndexRowNumber, value); }
    }

    string fNotes;
    public string Notes {
        get { return fNotes; }
        set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
    }

    /// <summary>
    /// Non-nullable and never set automatically, so it stays DateTime.MinValue until a caller
    /// assigns it.
    /// </summary>
    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    /// <summary>
    /// Both lists are loaded on first access from rows whose reference uses the matching
    /// association name.
    /// </summary>
    [Association("OrderDetailDiscountsReferencesOrderDetails")]
    public XPCollection<OrderDetailDiscounts> OrderDetailDiscountsCollection {
        get { return GetCollection<OrderDetailDiscounts>(nameof(OrderDetailDiscountsCollection)); }
    }

    [Association("OrderActionDetailsReferencesOrderDetails")]
    public XPCollection<OrderActionDetails> OrderActionDetailsCollection {
        get { return GetCollection<OrderActionDetails>(nameof(OrderActionDetailsCollection)); }
    }
}
