// Stand-in for DevExpress XPO (not served by any registry): result sets and parameters of SQL statements and stored procedures.
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { SchemaAlreadyExists }

    public enum SprocParameterDirection { Input, Output, ReturnValue }

    public enum DBColumnType { Int32, String, Guid, DateTime }

    /// <summary>
    /// Empty in this stub, unlike XPO's IDataStore, which declares the select, modify and
    /// schema-update calls of a data layer.
    /// </summary>
    public interface IDataStore { }

    public static class ConnectionProviderSql
    {
        public static int? GlobalDefaultCommandTimeout { get; set; }
    }

    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet;
    }

    public class SelectStatementResult
    {
        public SelectStatementResult(IEnumerable<object[]> rows) { Rows = rows.Select(r => new SelectStatementResultRow(r)).ToArray(); }
        public SelectStatementResultRow[] Rows;
    }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values;
    }

    public class SprocParameter : OperandValue
    {
        public SprocParameter() { }
        public SprocParameter(string parameterName) { ParameterName = parameterName; }
        public string ParameterName { get; set; }
        public SprocParameterDirection Direction { get; set; }
        public DBColumnType DbType { get; set; }
        public int Size { get; set; }
    }

    public class QueryParameterCollection : List<OperandValue>
    {
        public QueryParameterCollection(params OperandValue[] parameters) : base(parameters) { }
    }
}
