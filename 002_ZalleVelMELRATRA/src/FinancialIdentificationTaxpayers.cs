/*
 * Stores a customer tax identification as two strings, a number and a code, under an integer key
 * generated on first save. DocumentCustomers points at it through a one-way reference.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Tax identification of a customer.
/// </summary>
public class FinancialIdentificationTaxpayers : XPLiteObject {
    public FinancialIdentificationTaxpayers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fFinancialIdentificationTaxpayerId;
    [Key(true)]
    public int FinancialIdentificationTaxpayerId {
        get { return fFinancialIdentificationTaxpayerId; }
        set { SetPropertyValue<int>(nameof(FinancialIdentificationTaxpayerId), ref fFinancialIdentificationTaxpayerId, value); }
    }

    /// <summary>
    /// Both strings are sized for 50 characters, and neither is checked for format or uniqueness in
    /// this class.
    /// </summary>
    string fFinancialTaxIdentificationNumber;
    [Size(50)]
    public string FinancialTaxIdentificationNumber {
        get { return fFinancialTaxIdentificationNumber; }
        set { SetPropertyValue<string>(nameof(FinancialTaxIdentificationNumber), ref fFinancialTaxIdentificationNumber, value); }
    }

    string fFinancialTaxIdentificationCode;
    [Size(50)]
    public string FinancialTaxIdentificationCode {
        get { return fFinancialTaxIdentificationCode; }
        set { SetPropertyValue<string>(nameof(FinancialTaxIdentificationCode), ref fFinancialTaxIdentificationCode, value); }
    }
}
