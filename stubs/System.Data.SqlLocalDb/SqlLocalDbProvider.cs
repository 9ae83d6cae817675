// Stand-in for System.Data.SqlLocalDb (the SQL Server Express LocalDB instance API, Windows' SQL Server):
// the members NHibernateHelper's LocalSQLServer branch calls. There is no LocalDB host here: instances are
// kept by name in this process, and their connections point at (LocalDB)\<name>, which no server answers.
using System.Collections.Generic;
using System.Data.SqlClient;

namespace System.Data.SqlLocalDb
{
    public class SqlLocalDbInstanceInfo
    {
        public string Name { get; set; }
        public bool IsRunning { get; set; }
    }

    public class SqlLocalDbInstance
    {
        readonly SqlLocalDbInstanceInfo info;

        public SqlLocalDbInstance(string name) { info = new SqlLocalDbInstanceInfo { Name = name }; }

        public string Name { get { return info.Name; } }

        public SqlLocalDbInstanceInfo GetInstanceInfo() { return info; }

        public void Start() { info.IsRunning = true; }

        public SqlConnection CreateConnection()
        {
            return new SqlConnection(@"Data Source=(LocalDB)\" + Name + ";Integrated Security=True");
        }
    }

    public class SqlLocalDbProvider
    {
        static readonly Dictionary<string, SqlLocalDbInstance> instances = new Dictionary<string, SqlLocalDbInstance>();

        public SqlLocalDbInstance GetOrCreateInstance(string instanceName)
        {
            lock (instances) {
                SqlLocalDbInstance instance;
                if (!instances.TryGetValue(instanceName, out instance))
                    instances[instanceName] = instance = new SqlLocalDbInstance(instanceName);
                return instance;
            }
        }
    }
}
