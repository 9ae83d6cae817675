// Stand-in for System.Data.SqlLocalDb (the SQL Server Express LocalDB instance API, Windows' SQL Server):
// the members NHibernateHelper's LocalSQLServer branch calls. There is no LocalDB host here: an instance
// only records that it was started, and its connections point at (LocalDB)\<name>, which no server answers.
using System.Data.SqlClient;

namespace System.Data.SqlLocalDb
{
    public class SqlLocalDbInstanceInfo
    {
        public bool IsRunning { get; set; }
    }

    public class SqlLocalDbInstance
    {
        readonly string name;
        readonly SqlLocalDbInstanceInfo info = new SqlLocalDbInstanceInfo();

        internal SqlLocalDbInstance(string name) { this.name = name; }

        public SqlLocalDbInstanceInfo GetInstanceInfo() { return info; }

        public void Start() { info.IsRunning = true; }

        public SqlConnection CreateConnection()
        {
            return new SqlConnection(@"Data Source=(LocalDB)\" + name + ";Integrated Security=True");
        }
    }

    public class SqlLocalDbProvider
    {
        public SqlLocalDbInstance GetOrCreateInstance(string instanceName)
        {
            return new SqlLocalDbInstance(instanceName);
        }
    }
}
