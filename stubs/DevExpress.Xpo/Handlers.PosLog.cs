// Stand-in for the parts of the SQL Server database that the SAP POSLog export (MivavikSAPConnector) reads and the code
// leaves to the database: the computed column Movements.NetRowValueVatIncluded.
namespace DevExpress.Xpo
{
    internal static partial class Handlers
    {
        static void RegisterPosLog()
        {
            // The row value is the quantity times the net unit value, which the code sets (the unit value as row / quantity).
            Database.Computed.Add(("Movements", "NetRowValueVatIncluded",
                row => Convert.ToDecimal(row["Quantity"]) * Convert.ToDecimal(row["NetUnitValueVatIncluded"])));
        }
    }
}
