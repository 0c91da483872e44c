namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ClinicalParameters as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncClinicalParametersDto
    {
        public int ClinicalParameterId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
