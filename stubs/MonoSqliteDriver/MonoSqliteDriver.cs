// Stands in for System.Data.SQLite, which NHibernate's SQLite20Driver loads and which has no native part
// for Linux Arm: an NHibernate driver over Mono's Mono.Data.Sqlite (libsqlite3), with SQLite20Driver's
// parameter and reader settings (not its PRAGMA foreign_keys on open: Mono.Data.Sqlite aborts a command run
// from the StateChange handler).
using Mono.Data.Sqlite;
using NHibernate.Driver;
using System.Data.Common;

namespace NHibernate.Driver.MonoSqlite
{
    public class MonoSqliteDriver : DriverBase
    {
        public override DbConnection CreateConnection() { return new SqliteConnection(); }
        public override DbCommand CreateCommand() { return new SqliteCommand(); }
        public override bool UseNamedPrefixInSql { get { return true; } }
        public override bool UseNamedPrefixInParameter { get { return true; } }
        public override string NamedPrefix { get { return "@"; } }
        public override bool SupportsMultipleOpenReaders { get { return false; } }
        public override bool SupportsMultipleQueries { get { return true; } }
        public override bool SupportsNullEnlistment { get { return false; } }
    }
}
