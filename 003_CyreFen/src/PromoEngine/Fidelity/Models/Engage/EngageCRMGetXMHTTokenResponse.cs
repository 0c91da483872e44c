/*
 * Holds the result of a token request: a success flag, result code and error text, the Item
 * string, an expiration time and lifetime values, with no logic.
 */
using System;

namespace PromoEngine.Fidelity.Models.Engage
{
    public class EngageCRMGetXMHTTokenResponse
    {
        public string Item { get; set; }
        public bool IsSuccessful { get; set; }
        public string AdditionalInfo { get; set; }
        public string ResultCode { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime TokenExpiration { get; set; }
        public int AuthTokenTTL { get; set; }
        /// <summary>
        /// Typed as object, unlike AuthTokenTTL, so callers must check the runtime type before
        /// using it.
        /// </summary>
        public object AccessTokenTTL { get; set; }
        public object NextToken { get; set; }
    }

}
