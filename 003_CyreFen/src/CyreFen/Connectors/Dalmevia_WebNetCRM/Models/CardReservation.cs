namespace CyreFen.Connectors.Dalmevia_WebNetCRM.Models
{
	/// <summary>
	/// One reservation of a card. The connector reads none of its fields.
	/// </summary>
	public class CardReservation
	{
	}
}
