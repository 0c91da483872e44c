namespace SydaBex.Models
{
    /// <summary>
    /// A unit of measure, identified by external id.
    /// </summary>
    public class UnitOfMeasureDto
    {
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
    }
}
