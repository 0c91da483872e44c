/*
 * Newtonsoft.Json mapping for transfer order headers, with their lines nested as TransferLineDto
 * objects, so a header and its lines deserialize from one JSON object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Models;


public class TransferResponse : OdataResponse<TransferDto>
{
}

public class TransferDto
{

    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("postingDate")]
    public DateTime PostingDate { get; set; }

    [JsonProperty("transferFromCode")]
    public string TransferFromCode { get; set; }

    [JsonProperty("transferFromName")]
    public string TransferFromName { get; set; }

    [JsonProperty("transferToCode")]
    public string TransferToCode { get; set; }

    [JsonProperty("transferToName")]
    public string TransferToName { get; set; }

    [JsonProperty("inTransitCode")]
    public string InTransitCode { get; set; }

    [JsonProperty("transportReasonCode")]
    public string TransportReasonCode { get; set; }

    /// <summary>
    /// Mapped from lastModified, not from systemModifiedAt as in the item models.
    /// </summary>
    [JsonProperty("lastModified")]
    public DateTime LastModified { get; set; }

    /// <summary>
    /// The JSON key iposTransferLines differs from the property name; with
    /// NullValueHandling.Ignore, a missing or null key leaves TransferLines null.
    /// </summary>
    [JsonProperty("iposTransferLines", NullValueHandling = NullValueHandling.Ignore)]
    public List<TransferLineDto> TransferLines { get; set; }
}
