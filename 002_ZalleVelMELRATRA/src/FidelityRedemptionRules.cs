/*
 * Maps one rule of a fidelity redemption type: the number of points required and the decimal value
 * they give. Each rule belongs to a FidelityRedemptionTypes parent through a shared association
 * name, and the integer key is generated on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Step of a redemption type: the points required and the value they give.
/// </summary>
public class FidelityRedemptionRules : XPLiteObject {
    public FidelityRedemptionRules(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fFidelityRedemptionRuleId;
    [Key(true)]
    public int FidelityRedemptionRuleId {
        get { return fFidelityRedemptionRuleId; }
        set { SetPropertyValue<int>(nameof(FidelityRedemptionRuleId), ref fFidelityRedemptionRuleId, value); }
    }

    FidelityRedemptionTypes fFidelityRedemptionTypeId;
    /// <summary>
    /// Assigning a type here places the rule in that type's FidelityRedemptionRulesCollection,
    /// since both ends use this association name.
    /// </summary>
    [Association("FidelityRedemptionRulesReferencesFidelityRedemptionTypes")]
    public FidelityRedemptionTypes FidelityRedemptionTypeId {
        get { return fFidelityRedemptionTypeId; }
        set { SetPropertyValue<FidelityRedemptionTypes>(nameof(FidelityRedemptionTypeId), ref fFidelityRedemptionTypeId, value); }
    }

    /// <summary>
    /// Plain integer; nothing here forbids zero, negatives or two rules of one type with equal
    /// points.
    /// </summary>
    int fRequiredPoints;
    public int RequiredPoints {
        get { return fRequiredPoints; }
        set { SetPropertyValue<int>(nameof(RequiredPoints), ref fRequiredPoints, value); }
    }

    decimal fRedemptionValue;
    public decimal RedemptionValue {
        get { return fRedemptionValue; }
        set { SetPropertyValue<decimal>(nameof(RedemptionValue), ref fRedemptionValue, value); }
    }
}
