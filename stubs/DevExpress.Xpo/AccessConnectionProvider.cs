// Stand-in for DevExpress XPO's DevExpress.Xpo.DB types that ConnectionHelper uses. The Access engine
// (Jet/OLE DB) is a host these machines lack: the provider keeps its connection string and options only.
using System;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }

    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
    }

    public class AccessConnectionProvider : IDataStore, IDisposable
    {
        public const string XpoProviderTypeString = "MSAccess";

        public AccessConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            ConnectionString = connectionString;
            AutoCreateOption = autoCreateOption;
        }

        public string ConnectionString { get; }
        public AutoCreateOption AutoCreateOption { get; }

        // The Access file with the default credentials: user Admin, empty password.
        public static string GetConnectionString(string database)
        {
            return "XpoProvider=" + XpoProviderTypeString + ";Provider=Microsoft.Jet.OLEDB.4.0;Mode=Share Deny None;Data Source=" + database + ";User ID=Admin;Password=;";
        }

        public void Dispose() { }
    }
}
