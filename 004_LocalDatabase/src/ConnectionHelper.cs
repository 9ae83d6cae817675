/*
 * Builds DevExpress XPO data access for an Access database file named viewer.mdb in the
 * application's base directory. Every public method starts from the same connection string built
 * by GetConnectionString. Connect sets a process-wide data layer on XpoDefault and clears
 * XpoDefault.Session. The other methods return a new provider or data layer and change no global
 * state.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System;

namespace LocalDatabase {
    public static class ConnectionHelper {
        static string GetConnectionString() {
            string fileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\viewer.mdb";

            return AccessConnectionProvider.GetConnectionString(fileName);
        }

        public static void Connect(AutoCreateOption autoCreateOption) {
            string conn = GetConnectionString();
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(conn, autoCreateOption);
            XpoDefault.OptimisticLockingReadBehavior = OptimisticLockingReadBehavior.Default;

            XpoDefault.Session = null;

        }

        public static IDataStore GetConnectionProvider(AutoCreateOption autoCreateOption) {
            string conn = GetConnectionString();
            return XpoDefault.GetConnectionProvider(conn, autoCreateOption);
        }
                
        /// <summary>
        /// The out array holds objects that the caller must dispose of when it disconnects from the
        /// returned store.
        /// </summary>
        public static IDataStore GetConnectionProvider(AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect) {
            string conn = GetConnectionString();
            return XpoDefault.GetConnectionProvider(conn, autoCreateOption, out objectsToDisposeOnDisconnect);
        }

        public static IDataLayer GetDataLayer(AutoCreateOption autoCreateOption) {
            string conn = GetConnectionString();
            return XpoDefault.GetDataLayer(conn, autoCreateOption);
        }

    }
}
