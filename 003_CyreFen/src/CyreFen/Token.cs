/*
 * Token response fields, all kept as strings, including the issue time, with no parsing or expiry
 * check.
 */
namespace CyreFen
{
    public class Token
    {
        public string access_token { get; set; }
        public string instance_url { get; set; }
        public string id { get; set; }
        public string token_type { get; set; }
        public string issued_at { get; set; }
        public string signature { get; set; }

    }
}
