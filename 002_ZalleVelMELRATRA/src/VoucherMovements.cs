/*
 * Records one voucher movement through XPO as a flat row: the voucher code as a plain string, the
 * store reference, the cash register and movement number, the movement time, and the receipt
 * identified by id, number and day, with the amount in Value. Only StoreId is an object reference,
 * while the voucher and receipt are stored as raw values, so nothing in this class ties them to
 * existing rows.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Issue or use of a voucher, with the receipt it belongs to.
/// </summary>
public class VoucherMovements : XPLiteObject {
    public VoucherMovements(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fVoucherMovementId;
    [Key(true)]
    public int VoucherMovementId {
        get { return fVoucherMovementId; }
        set { SetPropertyValue<int>(nameof(VoucherMovementId), ref fVoucherMovementId, value); }
    }

    string fVoucherCode;
    [Size(50)]
    public string VoucherCode {
        get { return fVoucherCode; }
        set { SetPropertyValue<string>(nameof(VoucherCode), ref fVoucherCode, value); }
    }

    /// <summary>
    /// No Association attribute, so XPO keeps no inverse collection of movements for the store.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    int fCashRegister;
    public int CashRegister {
        get { return fCashRegister; }
        set { SetPropertyValue<int>(nameof(CashRegister), ref fCashRegister, value); }
    }

    int fMovementNumber;
    public int MovementNumber {
        get { return fMovementNumber; }
        set { SetPropertyValue<int>(nameof(MovementNumber), ref fMovementNumber, value); }
    }

    DateTime fMovementTime;
    public DateTime MovementTime {
        get { return fMovementTime; }
        set { SetPropertyValue<DateTime>(nameof(MovementTime), ref fMovementTime, value); }
    }

    /// <summary>
    /// ReceiptId is nullable while ReceiptNumber and ReceiptDay are not, so a movement without a
    /// receipt keeps their default values 0 and DateTime.MinValue unless they are set.
    /// </summary>
    Guid? fReceiptId;
    public Guid? ReceiptId {
        get { return fReceiptId; }
        set { SetPropertyValue<Guid?>(nameof(ReceiptId), ref fReceiptId, value); }
    }

    int fReceiptNumber;
    public int ReceiptNumber {
        get { return fReceiptNumber; }
        set { SetPropertyValue<int>(nameof(ReceiptNumber), ref fReceiptNumber, value); }
    }

    DateTime fReceiptDay;
    public DateTime ReceiptDay {
        get { return fReceiptDay; }
        set { SetPropertyValue<DateTime>(nameof(ReceiptDay), ref fReceiptDay, value); }
    }

    decimal fValue;
    public decimal Value {
        get { return fValue; }
        set { SetPropertyValue<decimal>(nameof(Value), ref fValue, value); }
    }
}
