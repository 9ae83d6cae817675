/*
 * Builds and holds the single NHibernate session factory that DataService opens its sessions from.
 * The first OpenSession call creates it through InitHelper with schema update turned on. Depending
 * on AppSettings.DBEngine, InitHelper sets up either a SQLite file named viewer.db or a LocalDB
 * instance named Viewer, then adds every Fluent mapping in the assembly that holds DicomWorklist.
 * For LocalDB it starts the instance if needed, then recreates the database when the given file is
 * missing or shrinks it when the file exists.
 */
using Dicom.Settings;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using LocalDatabase.ModelPOCO;
using NHibernate;
using NHibernate.Driver.MonoSqlite;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Data.SqlClient;
using System.Data.SqlLocalDb;
using System.IO;

namespace LocalDatabase {
    class NHibernateHelper {
        private static ISessionFactory _sessionFactory;

        /// <summary>
        /// Created on first use; if InitHelper has already been called directly, the getter keeps
        /// that factory and ignores its own arguments.
        /// </summary>
        private static ISessionFactory SessionFactory {
            get {
                if (_sessionFactory == null)
                    InitHelper(Path.Combine(Utils.GetApplicationPath(), "viewer.mdf"), true);

                return _sessionFactory;
            }
        }

        public static ISession OpenSession() {
            return SessionFactory.OpenSession();
        }

        public static void InitHelper(string dbFileName, Boolean withSchemaUpdate = false) {
            FluentConfiguration cfg = null;

            if (AppSettings.DBEngine == AppSettings.DBEngineType.LocalSQLite) {
                cfg = Fluently.Configure().Database(SQLiteConfiguration.Standard.UsingFile(Path.Combine(Utils.GetApplicationPath(), "viewer.db")).Driver<MonoSqliteDriver>());
            } else if (AppSettings.DBEngine == AppSettings.DBEngineType.LocalSQLServer) {
                var provider = new SqlLocalDbProvider();
                var instance = provider.GetOrCreateInstance("Viewer");
                if (!instance.GetInstanceInfo().IsRunning) {
                    instance.Start();
                }

                // dbFileName is checked only here, on the LocalDB path, to choose between
                // recreating and shrinking the database.
                if (!File.Exists(dbFileName)) {
                    using (var connection = instance.CreateConnection()) {
                        DropCreateDatabase(connection);
                    }
                } else {
                    using (var connection = instance.CreateConnection()) {
                        ShrinkDatabase(connection);
                    }
                }

                cfg = Fluently.Configure().Database(
                    MsSqlConfiguration.MsSql2012.ConnectionString(x => x.Server(@"(LocalDB)\Viewer").Database("Viewer").TrustedConnection())
                );
            }

            var configuration = cfg.Mappings(
                    m => m.FluentMappings.AddFromAssemblyOf<DicomWorklist>())
                    .BuildConfiguration();

            if (withSchemaUpdate) {
                // Execute(false, true) applies the schema changes to the database without printing
                // the script, which brings an existing schema up to date with the mappings.
                new SchemaUpdate(configuration).Execute(false, true);
            }

            _sessionFactory = configuration.BuildSessionFactory();
        }

        static void DropCreateDatabase(SqlConnection connection) {
            connection.Open();
            // A failed drop is ignored, so the create below is still attempted.
            var dropCommand = new SqlCommand("IF EXISTS(SELECT name FROM sys.databases WHERE name = 'Viewer') DROP DATABASE Viewer", connection);
            try {
                dropCommand.ExecuteNonQuery();
            } catch {
            }
            
            var str = "CREATE DATABASE Viewer ON PRIMARY " +
                       "(NAME = Viewer, " +
                        "FILENAME = '" + (Utils.GetApplicationPath() + @"\Viewer.mdf").Replace("'", "''") + "'," +
                       "SIZE = 5MB, MAXSIZE = 10000MB, FILEGROWTH = 10%) ";

            var sql = new SqlCommand(str, connection);
            sql.ExecuteNonQuery();

            connection.Close();
        }

        static void ShrinkDatabase(SqlConnection connection) {
            connection.Open();
            var sql = new SqlCommand("DBCC SHRINKDATABASE(Viewer)", connection);
            sql.ExecuteNonQuery();
        }
    }
}
