namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CompanyTypes as served by the sync endpoint.
    /// </summary>
    public class SyncCompanyTypeDto
    {
        public int CompanyTypeId { get; set; }
        public string Code { get; set; }
    }
}
