/*
 * Stores one counter row as an XPO object. The row is identified by a table key, a store number, a
 * cash register number and a year, and it holds the current Counter value. Nothing in this class
 * increments the counter or looks a row up.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Counter per table, store, cash register and year, used to number codes.
/// </summary>
public class Progressives : XPLiteObject {
    public Progressives(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProgressiveId;
    [Key(true)]
    public int ProgressiveId {
        get { return fProgressiveId; }
        set { SetPropertyValue<int>(nameof(ProgressiveId), ref fProgressiveId, value); }
    }

    string fKeyTable;
    [Size(50)]
    public string KeyTable {
        get { return fKeyTable; }
        set { SetPropertyValue<string>(nameof(KeyTable), ref fKeyTable, value); }
    }

    /// <summary>
    /// StoreId is a plain int, not a reference to Stores, so XPO enforces no link to a store row.
    /// </summary>
    int fStoreId;
    public int StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<int>(nameof(StoreId), ref fStoreId, value); }
    }

    int fCashRegister;
    public int CashRegister {
        get { return fCashRegister; }
        set { SetPropertyValue<int>(nameof(CashRegister), ref fCashRegister, value); }
    }

    /// <summary>
    /// KeyYear is part of what identifies a counter, so each new year starts a separate row.
    /// </summary>
    int fKeyYear;
    public int KeyYear {
        get { return fKeyYear; }
        set { SetPropertyValue<int>(nameof(KeyYear), ref fKeyYear, value); }
    }

    /// <summary>
    /// The stored value is read and written only by callers. No uniqueness of the four identifying
    /// fields is declared here.
    /// </summary>
    int fCounter;
    public int Counter {
        get { return fCounter; }
        set { SetPropertyValue<int>(nameof(Counter), ref fCounter, value); }
    }
}
