// Stand-in for the remote DICOM archive that the X-ray journal (008) queries (Settings.RemoteAET,
// RemoteHost, RemotePort), a server that can't be had: a C-FIND SCP (plus C-ECHO) answering
// image-level queries from a folder of DICOM files.
// Start: mono DicomArchive.exe [port (4808)] [AE title (VARIOSTORAGE)] [folder (.)]
using System;
using System.IO;
using System.Threading;

namespace DicomArchive
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 4808;
            string aeTitle = args.Length > 1 ? args[1] : "VARIOSTORAGE";
            string folder = args.Length > 2 ? args[2] : ".";
            var server = new ArchiveServer(port, aeTitle, folder);
            server.Start();
            Console.WriteLine($"{aeTitle} listening on port {server.Port}, serving {Path.GetFullPath(folder)}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
