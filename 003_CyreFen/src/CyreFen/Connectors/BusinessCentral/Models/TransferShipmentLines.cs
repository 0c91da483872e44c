/*
 * Newtonsoft.Json mapping for transfer shipment lines, read via TransferShipmentLineResponse or
 * nested in TransferShipmentDto.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;

public class TransferShipmentLineResponse : OdataResponse<TransferShipmentLineDto>
{
}

public class TransferShipmentLineDto
{
    /// <summary>
    /// Keyed id here, not systemId as on transfer lines, and typed Guid, so a non-Guid string fails
    /// deserialization.
    /// </summary>
    [JsonProperty("id")]
    public Guid Id { get; set; }

    [JsonProperty("documentNo")]
    public string DocumentNo { get; set; }

    [JsonProperty("lineNo")]
    public int LineNo { get; set; }
    
    [JsonProperty("itemNo")]
    public string ItemNo { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("quantity")]
    public decimal Quantity { get; set; }
}
