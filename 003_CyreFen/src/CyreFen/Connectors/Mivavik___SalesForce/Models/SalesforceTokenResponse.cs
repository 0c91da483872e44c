/*
 * Holds the OAuth token reply; the lowercase snake_case property names mirror the JSON keys
 * exactly.
 */
#nullable disable
namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	public class SalesforceTokenResponse
	{
		public string access_token { get; set; }
		public string instance_url { get; set; }
		public string id { get; set; }
		public string token_type { get; set; }
		public string issued_at { get; set; }
		public string signature { get; set; }
	}
}
