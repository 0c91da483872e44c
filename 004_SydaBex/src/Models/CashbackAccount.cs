/*
 * Carries a single whole-number available cashback balance.
 */
namespace SydaBex.Models
{
    public class CashbackAccount
    {
        public int AvailableBalance { get; set; }
    }
}
