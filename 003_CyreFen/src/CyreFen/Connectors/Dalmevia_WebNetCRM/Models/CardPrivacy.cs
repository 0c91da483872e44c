using Newtonsoft.Json;

namespace CyreFen.Connectors.Dalmevia_WebNetCRM.Models
{
	/// <summary>
	/// One privacy consent of a card.
	/// </summary>
	public class CardPrivacy
	{
		[JsonProperty("code")]
		public int Code { get; set; }

		/// <summary>
		/// "S" means the consent is given.
		/// </summary>
		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("startDate")]
		public string StartDate { get; set; } // yyyymmdd
	}
}
