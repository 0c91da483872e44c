namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AccountantKeys as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncAccountantKeyDto
    {
        public int AccountantKeyId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public int? AccountTypeIdAccountTypeId { get; set; }
        public int? AccountantKeyCategoryIdAccountantKeyCategoryId { get; set; }
        public string TypeCode { get; set; }
        public bool ShowInStoreDayClosure { get; set; }
    }
}
