// Stand-in for DevExpress XPO (an object/relational layer whose Access engine, Jet/OLE DB, these machines lack):
// the XpoDefault members, data layer and session that ConnectionHelper uses. Nothing here opens the database file.
using DevExpress.Xpo.DB;
using System;

namespace DevExpress.Xpo
{
    public enum OptimisticLockingReadBehavior { Default }

    public interface IDataLayer { }

    public class Session { }

    public static class XpoDefault
    {
        sealed class DataLayerStandIn : IDataLayer { }

        public static IDataLayer DataLayer { get; set; }
        public static OptimisticLockingReadBehavior OptimisticLockingReadBehavior { get; set; }
        public static Session Session { get; set; }

        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new DataLayerStandIn();
        }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new AccessConnectionProvider(connectionString);
        }

        /// <summary>No engine runs, so nothing is left to dispose.</summary>
        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            objectsToDisposeOnDisconnect = new IDisposable[0];
            return new AccessConnectionProvider(connectionString);
        }
    }
}
