namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of BarcodeTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncBarcodeTypeDto
    {
        public int BarcodeTypeId { get; set; }
        public string Code { get; set; }
    }
}
