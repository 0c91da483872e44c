namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AccountTypes as served by the sync endpoint.
    /// </summary>
    public class SyncAccountTypeDto
    {
        public int AccountTypeId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public byte[] ImageIcon { get; set; }
    }
}
