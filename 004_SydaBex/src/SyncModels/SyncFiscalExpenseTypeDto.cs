namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FiscalExpenseTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFiscalExpenseTypeDto
    {
        public int FiscalExpenseTypeId { get; set; }
    }
}
