namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ClinicalParameters as served by the sync endpoint.
    /// </summary>
    public class SyncClinicalParametersDto
    {
        public int ClinicalParameterId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
