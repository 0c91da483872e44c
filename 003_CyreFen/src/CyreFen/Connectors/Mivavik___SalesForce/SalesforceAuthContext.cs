/*
 * Holds an access token and an instance URL as two settable strings, without validation.
 */
namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class SalesforceAuthContext
    {
        public string AccessToken { get; set; }
        public string InstanceUrl { get; set; }
    }
}
