namespace SydaBex.Models.InterfaceModels
{
    /// <summary>
    /// Purchase order update model, imported under an alias.
    /// </summary>
    public class PurchaseOrderUpdate
    {
    }
}
