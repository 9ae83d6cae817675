using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Driver.MySqlConnector;
using PARISMessage.Model;

namespace PARISMessage.Tests
{
    // The session factory as 007's NHibernateSession builds it, on this machine's MariaDB (db/schema.sql).
    public static class Db
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=paris;User ID=paris;Password=paris-db;";

        static ISessionFactory factory;

        public static NHibernate.Cfg.Configuration Configuration()
        {
            return Fluently.Configure()
                .Database(MySQLConfiguration.Standard.Dialect<NHibernate.Dialect.MySQL57Dialect>()
                    .Driver<MySqlConnectorDriver>().ConnectionString(ConnectionString))
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<TblAccessions>())
                .ExposeConfiguration(c => c.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "auto-quote"))
                .BuildConfiguration();
        }

        public static ISessionFactory Factory => factory ?? (factory = Configuration().BuildSessionFactory());
    }
}
