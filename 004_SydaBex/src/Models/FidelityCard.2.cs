/*
 * Enums for contact gender, discount lifecycle states and fidelity transaction kinds. Their
 * underlying values start at zero and follow the declared order.
 */
namespace SydaBex.Models
{
    public enum Gender
    {
        Undefined,
        Male,
        Female
    }

    public enum DiscountStates
    {
        NotActive,
        Active,
        Consumed,
        Expired,
        Disabled,
        NotGenerated
    }

    public enum FidelityTransactionTypes
    {
        Sale,
        Return,
        PointsAdjustment,
        PointsToVoucherRedemption
    }
}
