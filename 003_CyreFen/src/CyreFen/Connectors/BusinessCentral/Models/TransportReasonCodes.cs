using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;

/// <summary>
/// Pages are typed as TransportReasonCodeDto, so reason codes are deserialized into reason-code fields.
/// </summary>
public class TransportReasonCodeResponse : OdataResponse<TransportReasonCodeDto>
{
}

public class TransportReasonCodeDto
{
    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }
}
