/*
 * Keeps only access_token; Newtonsoft ignores the reply's other members.
 */
using Newtonsoft.Json;


namespace CyreFen.Connectors.BusinessCentral.Models;

public class Token
{
    [JsonProperty("access_token")]
    public string AccessToken { get; set; }
}
