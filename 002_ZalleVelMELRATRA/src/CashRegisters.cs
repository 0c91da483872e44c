/*
 * Persistent cash register record: a register number, the store it belongs to, and a Guid key that
 * XPO generates because of Key(true).
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRA;

public class CashRegisters : XPLiteObject {
    public CashRegisters(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fCashRegisterId;
    [Key(true)]
    public Guid CashRegisterId {
        get { return fCashRegisterId; }
        set { SetPropertyValue<Guid>(nameof(CashRegisterId), ref fCashRegisterId, value); }
    }

    /// <summary>
    /// A plain int rather than an association to Stores, so neither side has navigation or a
    /// back-collection for it.
    /// </summary>
    int fStoreId;

    public int StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<int>(nameof(StoreId), ref fStoreId, value); }
    }

    int fCashRegisterNumber;

    public int CashRegisterNumber {
        get { return fCashRegisterNumber; }
        set { SetPropertyValue<int>(nameof(CashRegisterNumber), ref fCashRegisterNumber, value); }
    }
}
