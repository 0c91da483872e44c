/*
 * Persists one payment line of a receipt: the amount, a payment type reference and optional
 * transaction, voucher, check and remaining-value details. The receipt reference pairs with
 * Receipts.ReceiptPaymentsCollection, so assigning it adds the line to that receipt's payments.
 * Amount is a non-nullable decimal that starts at 0, while VoucherGeneratorId and RestValue are
 * nullable, so an absent value there stays null rather than 0.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Payment line of a receipt.
/// </summary>
public class ReceiptPayments : XPLiteObject {
    public ReceiptPayments(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fReceiptPaymentId;
    [Key(true)]
    public Guid ReceiptPaymentId {
        get { return fReceiptPaymentId; }
        set { SetPropertyValue<Guid>(nameof(ReceiptPaymentId), ref fReceiptPaymentId, value); }
    }

    Receipts fReceiptId;
    /// <summary>
    /// Setting this also updates the payment collection of both the old and the new receipt.
    /// </summary>
    [Association("ReceiptPaymentsReferencesReceipts")]
    public Receipts ReceiptId {
        get { return fReceiptId; }
        set { SetPropertyValue<Receipts>(nameof(ReceiptId), ref fReceiptId, value); }
    }

    PosPaymentTypes fPosPaymentTypeId;
    /// <summary>
    /// No association is declared, so this is a one-way reference with no matching collection.
    /// </summary>
    public PosPaymentTypes PosPaymentTypeId {
        get { return fPosPaymentTypeId; }
        set { SetPropertyValue<PosPaymentTypes>(nameof(PosPaymentTypeId), ref fPosPaymentTypeId, value); }
    }

    string fTransactionCode;
    [Size(50)]
    public string TransactionCode {
        get { return fTransactionCode; }
        set { SetPropertyValue<string>(nameof(TransactionCode), ref fTransactionCode, value); }
    }

    /// <summary>
    /// Stores a raw int rather than a reference object, so XPO neither loads nor checks any related
    /// row for it.
    /// </summary>
    int? fVoucherGeneratorId;
    public int? VoucherGeneratorId {
        get { return fVoucherGeneratorId; }
        set { SetPropertyValue<int?>(nameof(VoucherGeneratorId), ref fVoucherGeneratorId, value); }
    }

    decimal fAmount;
    public decimal Amount {
        get { return fAmount; }
        set { SetPropertyValue<decimal>(nameof(Amount), ref fAmount, value); }
    }

    string fVoucherCode;
    /// <summary>
    /// VoucherCode, TransactionCode and CheckNo each hold at most 50 characters.
    /// </summary>
    [Size(50)]
    public string VoucherCode {
        get { return fVoucherCode; }
        set { SetPropertyValue<string>(nameof(VoucherCode), ref fVoucherCode, value); }
    }

    decimal? fRestValue;
    /// <summary>
    /// Null means no remaining value was recorded, which is different from a recorded 0.
    /// </summary>
    public decimal? RestValue {
        get { return fRestValue; }
        set { SetPropertyValue<decimal?>(nameof(RestValue), ref fRestValue, value); }
    }

    string fCheckNo;
    [Size(50)]
    public string CheckNo {
        get { return fCheckNo; }
        set { SetPropertyValue<string>(nameof(CheckNo), ref fCheckNo, value); }
    }
}
