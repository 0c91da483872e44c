namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AccountTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncAccountTypeDto
    {
        public int AccountTypeId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public byte[] ImageIcon { get; set; }
    }
}
