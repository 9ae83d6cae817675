/*
 * Holds connection settings as static fields with built-in defaults. ReadSettings overwrites them
 * from key=value lines in an ini file beside the executable, and SaveSettings writes them back.
 * ReportFileFolder and ReportFile are neither read nor saved.
 */
using System;
using System.IO;
using System.Linq;

namespace XrayJornal
{
    internal class Settings
    {
        /// <summary>
        /// The path is resolved against the application base directory, not the current working
        /// directory.
        /// </summary>
        private static string DEFAULT_FILENAME = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XrayJournalSettings.ini");

        public static string LocalAET = "XrayJournal";

        public static string RemoteHost = "127.0.0.1";

        public static string RemoteAET = "VARIOSTORAGE";

        public static int RemotePort = 4808;

        public static string ReportFileFolder = @"Reports";

        public static string ReportFile = "";



        public static void ReadSettings()
        {
            // With no file, the defaults above stand.
            if (File.Exists(DEFAULT_FILENAME))
            {
                var lines = File.ReadAllLines(DEFAULT_FILENAME);
                try
                {
                    // A key absent from the file leaves the setting as it was: FirstOrDefault yields
                    // null and ?? keeps the current value.
                    LocalAET = lines.FirstOrDefault(x => x.StartsWith("LocalAET="))?.Split('=')[1] ?? LocalAET;
                }
                catch { }
                try
                {
                    // Keys match case-sensitively and the first matching line wins. Split('=')[1]
                    // keeps only the text between the first and second '=', so "RemoteHost=a=b"
                    // yields "a".
                    RemoteHost = lines.FirstOrDefault(x => x.StartsWith("RemoteHost="))?.Split('=')[1] ?? RemoteHost;
                }
                catch { }
                try
                {
                    RemoteAET = lines.FirstOrDefault(x => x.StartsWith("RemoteAET="))?.Split('=')[1] ?? RemoteAET;
                }
                catch { }
                try
                {
                    // A missing RemotePort line gives int.Parse(null), which throws like a
                    // non-numeric value, so both keep the previous port.
                    RemotePort = int.Parse(lines.FirstOrDefault(x => x.StartsWith("RemotePort="))?.Split('=')[1]);
                }
                catch { }

            }
        }

        public static void SaveSettings()
        {
            string[] lines = { $"LocalAET={LocalAET}", $"RemoteHost={RemoteHost}", $"RemoteAET={RemoteAET}", $"RemotePort={RemotePort}" };
            // This overwrites the whole file, so any other lines in it are lost.
            File.WriteAllLines(DEFAULT_FILENAME, lines);
        }
    }
}
