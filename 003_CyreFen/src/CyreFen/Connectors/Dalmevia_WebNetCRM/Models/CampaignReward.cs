namespace CyreFen.Connectors.Dalmevia_WebNetCRM.Models
{
	/// <summary>
	/// One reward of a card campaign. The connector reads none of its fields.
	/// </summary>
	public class CampaignReward
	{
	}
}
