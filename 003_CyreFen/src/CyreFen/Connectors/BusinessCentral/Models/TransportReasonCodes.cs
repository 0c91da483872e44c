using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;

/// <summary>
/// Pages are typed as TransferDto, so reason codes are deserialized into transfer fields.
/// </summary>
public class TransportReasonCodeResponse : OdataResponse<TransferDto>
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
