/*
 * Holds one VAT posting setup record as carried in JSON, with Newtonsoft.Json mapping each
 * camelCase field name onto a property; the class only carries data and has no behavior.
 */
using System;
using Newtonsoft.Json;

namespace CyreFen.Connectors.BusinessCentral.Models
{
    public class VatPostingSetupDto
    {
        [JsonProperty("vatBusPostingGroup")]
        public string VatBusPostingGroup { get; set; }

        [JsonProperty("vatProdPostingGroup")]
        public string VatProdPostingGroup { get; set; }

        [JsonProperty("systemId")]
        public Guid SystemId { get; set; }

        [JsonProperty("vatPercentage")]
        public decimal VatPercentage { get; set; }

        /// <summary>
        /// The JsonProperty attribute, not the lowercase property name, decides which JSON field
        /// fills this value.
        /// </summary>
        [JsonProperty("vatCalculationType")]
        public string vatCalculationType { get; set; }

        [JsonProperty("vatIdentifier")]
        public string VatIdentifier { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Because DateTime is non-nullable, this stays DateTime.MinValue when the field is absent
        /// from the payload.
        /// </summary>
        [JsonProperty("systemModifiedAt")]
        public DateTime SystemModifiedAt { get; set; }



    }
}
