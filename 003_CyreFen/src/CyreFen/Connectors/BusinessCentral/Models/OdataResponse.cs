using Newtonsoft.Json;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Models;

/// <summary>
/// One OData page: the records of the response are in "value".
/// </summary>
public class OdataResponse<T>
{
    [JsonProperty("value")]
    public List<T> Value { get; set; }
}
