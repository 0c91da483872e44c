/*
 * Persists one discount on a receipt: a reference to the receipt, a reference to the discount
 * cause and an optional voucher code. The receipt reference is the child end of the association
 * whose parent end is Receipts.ReceiptDiscountsCollection, so setting it puts the row into that
 * collection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Discount applied to a receipt.
/// </summary>
public class ReceiptDiscounts : XPLiteObject {
    public ReceiptDiscounts(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fReceiptDiscountId;
    [Key(true)]
    public int ReceiptDiscountId {
        get { return fReceiptDiscountId; }
        set { SetPropertyValue<int>(nameof(ReceiptDiscountId), ref fReceiptDiscountId, value); }
    }

    Receipts fReceiptId;
    /// <summary>
    /// Assigning a receipt here moves the row out of the previous receipt's discount collection and
    /// into the new one's.
    /// </summary>
    [Association("ReceiptDiscountsReferencesReceipts")]
    public Receipts ReceiptId {
        get { return fReceiptId; }
        set { SetPropertyValue<Receipts>(nameof(ReceiptId), ref fReceiptId, value); }
    }

    DiscountCauses fDiscountCauseId;
    [Association("ReceiptDiscountsReferencesDiscountCauses")]
    public DiscountCauses DiscountCauseId {
        get { return fDiscountCauseId; }
        set { SetPropertyValue<DiscountCauses>(nameof(DiscountCauseId), ref fDiscountCauseId, value); }
    }

    string fVoucherCode;
    /// <summary>
    /// The column holds at most 50 characters.
    /// </summary>
    [Size(50)]
    public string VoucherCode {
        get { return fVoucherCode; }
        set { SetPropertyValue<string>(nameof(VoucherCode), ref fVoucherCode, value); }
    }
}
