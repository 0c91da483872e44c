/*
 * Adapts IOManager for callers that cannot await. It is built from the configured connection
 * string, which is null if Program.Config is unset, and from the caller's UnitOfWork. It hides two
 * async base methods with versions that block on GetAwaiter().GetResult(), which rethrows a
 * failure unwrapped. Calls made through an IOManager reference still reach the async originals.
 */
using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using ZalleVel.MELRATRA;

namespace CyreFen.ConnectorsServices
{
    /// <summary>
    /// IOManager's product lookups (GetStyleFromBarcode, GetBarcodeFromStyle, GetStyleStocks,
    /// GetModifiedProducts) for the connectors, which call them synchronously.
    /// </summary>
    public class ProductService : IOManager
    {
        public ProductService(UnitOfWork unitOfWork)
            : base(Program.Config?.GetConnectionString(ConnectionHelper.ConnectionStringName), null, unitOfWork)
        {
        }

        public new List<StyleStock> GetStyleStocks(int storeId, DateTime ts)
        {
            return base.GetStyleStocks(storeId, ts).GetAwaiter().GetResult();
        }

        public new List<Products> GetModifiedProducts(DateTime ts)
        {
            return base.GetModifiedProducts(ts).GetAwaiter().GetResult();
        }
    }
}
