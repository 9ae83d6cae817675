namespace Dicom.Settings {
    /// <summary>
    /// The viewer's settings that this library reads: the database engine and the folder holding one
    /// folder per study instance UID.
    /// </summary>
    public static class AppSettings {
        public enum DBEngineType { LocalMSAccess, LocalSQLServer, LocalSQLite }

        public static DBEngineType DBEngine = DBEngineType.LocalSQLite;
        public static string ImageStorePath;
    }
}
