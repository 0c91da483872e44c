using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using ZalleVel.MELRATRA;

namespace CyreFen.ConnectorsServices
{
    /// <summary>
    /// IOManager's voucher lookup (GetVoucherByVoucherCode) for the connectors.
    /// </summary>
    public class VoucherService : IOManager
    {
        public VoucherService(UnitOfWork unitOfWork)
            : base(Program.Config?.GetConnectionString(ConnectionHelper.ConnectionStringName), null, unitOfWork)
        {
        }
    }
}
