/*
 * A redemption tier that pairs the required points with the value they redeem for.
 */
namespace SydaBex.Models
{
    public class RedemptionStep
    {
        public int RequiredPoints { get; set; }
        public decimal RedemptionValue { get; set; }
    }
}
