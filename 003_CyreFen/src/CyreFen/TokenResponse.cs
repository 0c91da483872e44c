/*
 * Holds a token record and its nested Claims as plain properties.
 */
namespace CyreFen
{
    public class TokenResponse
    {
        public string? Token { get; set; }
        public bool IsVerified { get; set; }
        public string? UserName { get; set; }
        public string? Roles { get; set; }
        public DateTime Expiration { get; set; }
        public DateTime IssuedAt { get; set; }
        /// <summary>
        /// Claims starts null until assigned; times appear twice, as DateTime values on
        /// TokenResponse and as long epoch values on Claims, and nothing here keeps the two in
        /// step.
        /// </summary>
        public Claims Claims { get; set; }
    }

    public class Claims
    {
        public string? Roles { get; set; }
        public int Duration { get; set; }
        public string? Issuer { get; set; }
        public string? DatabaseName { get; set; }
        public long ExpirationEpoch { get; set; }
        public long IssuedAtEpoch { get; set; }
        public string? UserName { get; set; }
    }

}
