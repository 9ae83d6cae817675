/*
 * Resolves services from a Ninject kernel that the first Resolve call creates and binds, and that
 * is then kept for the process. IDataService maps to LocalDatabase.DataService under the Access,
 * SQL Server and SQLite engine settings; any other setting leaves it unbound.
 */
using Dicom.Settings;
using Ninject;

namespace LocalDatabase {
    public static class DIFactory {
        static IKernel _kernel;

        public static T Resolve<T>() {
            if (_kernel == null) {
                CreateKernel();
                CreateBindings();
            }

            return _kernel.Get<T>();
        }

        static void CreateKernel() {
            _kernel = new StandardKernel();
        }

        static void CreateBindings() {
            if (AppSettings.DBEngine == AppSettings.DBEngineType.LocalMSAccess) {
                _kernel.Bind<IDataService>().To<LocalDatabase.DataService>();
            } else if (AppSettings.DBEngine == AppSettings.DBEngineType.LocalSQLServer || AppSettings.DBEngine == AppSettings.DBEngineType.LocalSQLite) {
                _kernel.Bind<IDataService>().To<LocalDatabase.DataService>();
            }
        }
    }
}
