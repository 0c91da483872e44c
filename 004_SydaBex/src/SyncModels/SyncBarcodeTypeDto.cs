namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of BarcodeTypes as served by the sync endpoint.
    /// </summary>
    public class SyncBarcodeTypeDto
    {
        public int BarcodeTypeId { get; set; }
        public string Code { get; set; }
    }
}
