// Stand-in for DevExpress XPO (an object/relational layer whose Access engine, Jet/OLE DB, these machines lack):
// the XpoDefault members, data layer and session that ConnectionHelper uses. The data layer wraps the
// connection provider that the connection string names; nothing here opens the database file.
using DevExpress.Xpo.DB;
using System;
using System.Data.Common;

namespace DevExpress.Xpo
{
    public enum OptimisticLockingReadBehavior { Default }

    public interface IDataLayer
    {
        IDataStore ConnectionProvider { get; }
    }

    public class SimpleDataLayer : IDataLayer
    {
        public SimpleDataLayer(IDataStore provider) { ConnectionProvider = provider; }
        public IDataStore ConnectionProvider { get; }
    }

    public class Session
    {
        public Session(IDataLayer layer) { DataLayer = layer; }
        public IDataLayer DataLayer { get; }
    }

    public static class XpoDefault
    {
        static Session session;

        public static IDataLayer DataLayer { get; set; }
        public static OptimisticLockingReadBehavior OptimisticLockingReadBehavior { get; set; }

        // The default session is built on the current default data layer at its first use after a reset.
        public static Session Session {
            get { return session ?? (session = new Session(DataLayer)); }
            set { session = value; }
        }

        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new SimpleDataLayer(GetConnectionProvider(connectionString, autoCreateOption));
        }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object provider;
            if (!builder.TryGetValue("XpoProvider", out provider) || (string)provider != AccessConnectionProvider.XpoProviderTypeString)
                throw new ArgumentException("The connection string names no known XpoProvider.", nameof(connectionString));
            builder.Remove("XpoProvider");
            return new AccessConnectionProvider(builder.ConnectionString, autoCreateOption);
        }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            var provider = GetConnectionProvider(connectionString, autoCreateOption);
            objectsToDisposeOnDisconnect = new IDisposable[] { (IDisposable)provider };
            return provider;
        }
    }
}
