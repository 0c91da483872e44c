/*
 * Persistent lookup of payment terms with a generated key and a code. Associations link it to the
 * buyer plans and contacts that reference it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Payment terms of contacts and buyer plans.
/// </summary>
public class PaymentTypes : XPLiteObject {
    public PaymentTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPaymentTypeId;
    [Key(true)]
    public int PaymentTypeId {
        get { return fPaymentTypeId; }
        set { SetPropertyValue<int>(nameof(PaymentTypeId), ref fPaymentTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Filled lazily by XPO from the BuyerPlans rows whose reference carries this same association
    /// name.
    /// </summary>
    [Association("BuyerPlansReferencesPaymentTypes")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    /// <summary>
    /// Collection of the Contacts that reference this payment type, loaded by XPO on first access.
    /// </summary>
    [Association]
    public XPCollection<Contacts> ContactsCollection {
        get { return GetCollection<Contacts>(nameof(ContactsCollection)); }
    }
}
