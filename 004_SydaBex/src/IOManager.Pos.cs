/*
 * Wraps two stored procedures run through the shared unitOfWork: one produces a new four-character
 * product identifier, the other returns the next progressive number for a table, year, store and
 * cash register. Both build XPO SprocParameter objects, call ExecuteSprocParametrized and read the
 * answer by fixed position from the second result set, so they depend on that result layout.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using SprocResult = DevExpress.Xpo.DB.SelectedData;
using ZalleVel.MELRATRA;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Get ProductId using stored procedure.
        /// </summary>
        /// <returns>The ProductId as string (char(4)).</returns>
        private string GenerateProductId()
        {
            // Output-only string of size 4 with no input value, so the procedure alone picks the
            // identifier; the value is read back from the result set, not from this object.
            var paramProductId = new SprocParameter
            {
                ParameterName = "@ProductId",
                DbType = DBColumnType.String,
                Size = 4,
                Direction = SprocParameterDirection.Output
            };

            SprocResult ret = unitOfWork.ExecuteSprocParametrized("MELRATRAProductsGetNextProductId", paramProductId);
            // Takes the second column of the first row of the second result set; the cast throws
            // InvalidCastException if that cell is not a string.
            string productId = (string)ret.ResultSet[1].Rows[0].Values[1];
            // A null cell becomes a plain Exception, so CreateOrUpdateProduct never assigns a null
            // ProductId.
            if (productId == null)
            {
                throw new Exception("Cannot generate ProductId");
            }

            return productId;
        }

        /// <summary>
        /// Get next progressive from store procedure.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="year">Year.</param>
        /// <param name="storeId">Store id.</param>
        /// <param name="cashRegister">Cash register ID.</param>
        /// <returns>The next progressive.</returns>
        public string GetNextProgressiveAndIncrement(string tableName, int year, int storeId, int cashRegister)
        {
            var paramStore = new SprocParameter
            {
                ParameterName = "@StoreId",
                DbType = DBColumnType.Int32,
                Value = storeId,
                Direction = SprocParameterDirection.Input
            };

            var paramCashRegister = new SprocParameter
            {
                ParameterName = "@CashRegister",
                DbType = DBColumnType.Int32,
                Value = cashRegister,
                Direction = SprocParameterDirection.Input
            };

            var paramTableName = new SprocParameter
            {
                ParameterName = "@TableName",
                DbType = DBColumnType.String,
                Value = tableName,
                Direction = SprocParameterDirection.Input
            };

            var paramYear = new SprocParameter
            {
                ParameterName = "@Year",
                DbType = DBColumnType.Int32,
                Value = year,
                Direction = SprocParameterDirection.Input
            };

            // The number comes back as the procedure's return value rather than an output
            // parameter.
            var paramNextProgr = new SprocParameter
            {
                ParameterName = "@NextProgr",
                DbType = DBColumnType.Int32,
                Direction = SprocParameterDirection.ReturnValue
            };

            SprocResult ret = unitOfWork.ExecuteSprocParametrized("GetNextProgressiveAndIncrement", paramStore, paramCashRegister, paramTableName, paramYear, paramNextProgr);
            // Reads the first column of the first row of the second result set and converts it
            // with ToString, so a null cell throws NullReferenceException.
            return ret.ResultSet[1].Rows[0].Values[0].ToString();
        }
    }
}
