namespace CyreFen.Connectors.Dalmevia_WebNetCRM.Models
{
	/// <summary>
	/// One coupon to print for a card. The connector reads none of its fields.
	/// </summary>
	public class PrintCoupon
	{
	}
}
