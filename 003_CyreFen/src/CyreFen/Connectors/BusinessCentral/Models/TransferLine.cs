/*
 * Newtonsoft.Json mapping for one transfer order line, read alone through TransferLineResponse or
 * nested in TransferDto.TransferLines.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;

public class TransferLineResponse : OdataResponse<TransferLineDto>
{
}

public class TransferLineDto
{
    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("documentNo")]
    public string DocumentNo { get; set; }

    [JsonProperty("lineNo")]
    public int LineNo { get; set; }

    [JsonProperty("itemNo")]
    public string ItemNo { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    /// <summary>
    /// Decimal keeps fractional quantities exact; being non-nullable, a JSON null here throws.
    /// </summary>
    [JsonProperty("quantity")]
    public decimal Quantity { get; set; }
}
