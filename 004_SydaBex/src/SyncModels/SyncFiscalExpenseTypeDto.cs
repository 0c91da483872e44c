namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FiscalExpenseTypes as served by the sync endpoint.
    /// </summary>
    public class SyncFiscalExpenseTypeDto
    {
        public int FiscalExpenseTypeId { get; set; }
    }
}
