/*
 * Newtonsoft.Json mapping for transfer shipment headers, each carrying its shipment lines nested
 * as TransferShipmentLineDto objects.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Models;

public class TransferShipmentResponse : OdataResponse<TransferShipmentDto>
{
}

public class TransferShipmentDto
{
    
    [JsonProperty("id")]
    public Guid Id { get; set; }

    [JsonProperty("number")]
    public string Number { get; set; }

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

    /// <summary>
    /// Holds the transfer order number as a plain string; nothing here resolves it to a
    /// TransferDto.
    /// </summary>
    [JsonProperty("transferOrderNo")]
    public string TransferOrderNo { get; set; }

    [JsonProperty("lastModified")]
    public DateTime LastModified { get; set; }

    /// <summary>
    /// The wire key is DeliveryDocumentLines, capitalised unlike the other keys; a null or missing
    /// value leaves the list null because of NullValueHandling.Ignore.
    /// </summary>
    [JsonProperty("DeliveryDocumentLines", NullValueHandling = NullValueHandling.Ignore)]
    public List<TransferShipmentLineDto> TransferShipmentLines { get; set; }
}
