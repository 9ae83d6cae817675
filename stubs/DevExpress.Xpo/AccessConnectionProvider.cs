// Stand-in for DevExpress XPO's DevExpress.Xpo.DB types that ConnectionHelper uses. The Access engine
// (Jet/OLE DB) is a host these machines lack: the provider keeps the connection string it is given.
namespace DevExpress.Xpo.DB
{
    /// <summary>ConnectionHelper passes its caller's choice through; it names no value.</summary>
    public enum AutoCreateOption { }

    public interface IDataStore { }

    public class AccessConnectionProvider : IDataStore
    {
        internal AccessConnectionProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        /// <summary>A connection string naming the Access file.</summary>
        public static string GetConnectionString(string database)
        {
            return "Data Source=" + database;
        }
    }
}
