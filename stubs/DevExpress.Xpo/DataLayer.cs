// Stand-in for DevExpress XPO (not served by any registry): data layers over the in-memory SQL Server stand-in.
using System.Data;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public interface IDataLayer { }

    internal sealed class DataStore : IDataStore
    {
        public DataStore(string connectionString) { ConnectionString = connectionString; }
        public readonly string ConnectionString;
    }

    public class SimpleDataLayer : IDataLayer
    {
        internal SimpleDataLayer(string connectionString)
        {
            ConnectionString = connectionString;
            Database = Database.Open(connectionString);
        }
        internal readonly string ConnectionString;
        internal readonly Database Database;
    }

    public class ThreadSafeDataLayer : SimpleDataLayer
    {
        /// <summary>
        /// The dictionary is ignored here, and the cast throws unless the provider came from this
        /// stub's GetConnectionProvider. XPO accepts any IDataStore.
        /// </summary>
        public ThreadSafeDataLayer(XPDictionary dictionary, IDataStore provider) : base(((DataStore)provider).ConnectionString) { }
    }

    public static class XpoDefault
    {
        static Session session;
        public static IDataLayer DataLayer { get; set; }
        public static Session Session { get => session ??= new Session(); set => session = value; }

        /// <summary>
        /// The auto-create option is ignored here. In XPO it decides whether a missing database and
        /// its tables are created.
        /// </summary>
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption) => new SimpleDataLayer(connectionString);

        public static IDataLayer GetDataLayer(string connectionString, XPDictionary dictionary, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            objectsToDisposeOnDisconnect = Array.Empty<IDisposable>();
            return new SimpleDataLayer(connectionString);
        }

        public static IDataLayer GetDataLayer(IDbConnection connection, XPDictionary dictionary, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect) =>
            GetDataLayer(connection.ConnectionString, dictionary, autoCreateOption, out objectsToDisposeOnDisconnect);

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption) => new DataStore(connectionString);

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            objectsToDisposeOnDisconnect = Array.Empty<IDisposable>();
            return new DataStore(connectionString);
        }

        public static Guid NewGuid() => Guid.NewGuid();
    }
}
