/*
 * Newtonsoft.Json mapping for unit of measure records, with UnitOfMeasureResponse typing the OData
 * response to UnitOfMeausreDto.
 */
using Newtonsoft.Json;
using System;

namespace CyreFen.Connectors.BusinessCentral.Models;

public class UnitOfMeasureResponse : OdataResponse<UnitOfMeausreDto>
{
}

public class UnitOfMeausreDto
{
    [JsonProperty("systemId")]
    public Guid SystemId { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    /// <summary>
    /// Non-nullable, so a JSON null throws.
    /// </summary>
    [JsonProperty("systemModifiedAt")]
    public DateTime SystemModifiedAt { get; set; }
}
