/*
 * Two reply shapes with the same status fields. ResponseDto keeps TokenExpiration and NextToken as
 * strings and AccessTokenTTL as int. EngageCRMStoreTransactionSimpleResponse uses DateTime and
 * object for those fields.
 */
using System;

namespace CyreFen.Connectors.Dradaren_EngageCRM.Models
{
    public class ResponseDto
    {
        public bool IsSuccessful { get; set; }
        public string AdditionalInfo { get; set; }
        public string ResultCode { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// A string here, so it is not parsed into a date.
        /// </summary>
        public string TokenExpiration { get; set; }
        public int AuthTokenTTL { get; set; }
        public int AccessTokenTTL { get; set; }
        public string NextToken { get; set; }
    }

    public class EngageCRMStoreTransactionSimpleResponse
    {
        public bool IsSuccessful { get; set; }
        public string AdditionalInfo { get; set; }
        public string ResultCode { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime TokenExpiration { get; set; }
        public int AuthTokenTTL { get; set; }
        public object AccessTokenTTL { get; set; }
        public object NextToken { get; set; }
    }
}
