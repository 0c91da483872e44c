/*
 * Token reply whose snake_case names mirror the OAuth 2.0 token response fields, such as
 * access_token.
 */
namespace CyreFen.Connectors.Dradaren_EngageCRM.Models.PromoEngine.Fidelity.Models.Engage
{
    public class EngageCRMGetAuthTokenResponse
    {
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public int ext_expires_in { get; set; }
        public string access_token { get; set; }
    }

}
