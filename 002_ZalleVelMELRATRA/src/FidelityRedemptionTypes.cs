/*
 * Maps a fidelity redemption type with an integer key generated on first save and two lists: the
 * redemption rules that belong to it and the card types that point at it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Way fidelity points are redeemed, made of redemption rules.
/// </summary>
public class FidelityRedemptionTypes : XPLiteObject {
    public FidelityRedemptionTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fFidelityRedemptionTypeId;
    [Key(true)]
    public int FidelityRedemptionTypeId {
        get { return fFidelityRedemptionTypeId; }
        set { SetPropertyValue<int>(nameof(FidelityRedemptionTypeId), ref fFidelityRedemptionTypeId, value); }
    }

    [Association("FidelityRedemptionRulesReferencesFidelityRedemptionTypes")]
    public XPCollection<FidelityRedemptionRules> FidelityRedemptionRulesCollection {
        get { return GetCollection<FidelityRedemptionRules>(nameof(FidelityRedemptionRulesCollection)); }
    }

    /// <summary>
    /// Filled from FidelityCardTypes rows whose reference uses this association name; it is loaded
    /// on first access.
    /// </summary>
    [Association("FidelityCardTypesReferencesFidelityRedemptionTypes")]
    public XPCollection<FidelityCardTypes> FidelityCardTypesCollection {
        get { return GetCollection<FidelityCardTypes>(nameof(FidelityCardTypesCollection)); }
    }
}
