/*
 * Checks the sending side and the archive server over loopback TCP. SendImage is run against a
 * closed port and against a listener that never answers, and the archive's echo and find replies
 * are read through dcmtk's echoscu and findscu. Each test gets its own temporary folder, made in
 * the constructor and removed with its contents in Dispose. MakeImage builds the DICOM files with
 * dump2dcm, and Run starts every external tool, failing the test if one runs past 30 seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dicom;
using DicomArchive;
using PARISMessageHandler;
using Xunit;

namespace DicomNetwork.Tests
{
    /// <summary>Sending to a peer that can't take the file, and the archive stand-in checked with dcmtk's findscu
    /// and echoscu, real peers, serving files made here with dcmtk's dump2dcm. (A C-STORE that arrives is tested
    /// through the server's queue, a C-FIND through the journal window.)</summary>
    public class DicomNetworkTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives every test a folder of its
        /// own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dicomnet-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The archive subfolder has to exist before MakeImage writes into it and before
        /// ArchiveServer is given it.
        /// </summary>
        public DicomNetworkTests() => Directory.CreateDirectory(Path.Combine(dir, "archive"));

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void SendImage_UnreachableOrSilentPeer_NoSuccessAndNoHangPastTheTimeout()
        {
            var file = MakeImage("archive/a.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.1.1");
            var handler = new DicomHandler();
            var watch = Stopwatch.StartNew();
            // FreePort has already released the port, so the connection is refused at once and no
            // timer should come into play.
            Assert.False(handler.SendImage("127.0.0.1", FreePort(), "STORESCP", "VARIOSTORAGE", file));   // nothing listens: refused at once
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));

            // Port 0 lets the system pick a port. The connect completes through the listen backlog
            // although nothing calls Accept, so SendImage waits for a DICOM answer that never
            // comes.
            var silent = new TcpListener(IPAddress.Loopback, 0);          // accepts, never answers: aborted by SendImage's timer
            silent.Start();
            try
            {
                // A static setting that is not reset here, so later sends in the same process keep
                // the one-minute limit. The 75-second bound allows that minute plus some slack.
                DicomHandler.ImageSendTimeout = 1;                         // minutes
                watch.Restart();
                Assert.False(handler.SendImage("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port, "STORESCP", "VARIOSTORAGE", file));
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(75));
            }
            finally { silent.Stop(); }
        }

        [Fact]
        public void Archive_AnswersFindscuAndEchoscu()
        {
            MakeImage("archive/1.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.4.1");
            MakeImage("archive/2.dcm", "SMITH^ANNA", "20240110", "1.2.826.0.1.3680043.2.1125.4.2");
            var responses = Directory.CreateDirectory(Path.Combine(dir, "responses")).FullName;
            // Port 0 again: the tools connect to archive.Port after Start, and ARCHIVE is the AE
            // title they must call.
            var archive = new ArchiveServer(0, "ARCHIVE", Path.Combine(dir, "archive"));
            archive.Start();
            try
            {
                Assert.Equal(0, Run("echoscu", $"-aec ARCHIVE 127.0.0.1 {archive.Port}"));
                // The date range 20240101- is open-ended and fits both files. The lower-case
                // smith* fits SMITH^ANNA only when matched without regard to case, so exactly one
                // response file is expected.
                Assert.Equal(0, Run("findscu", $"-S -aec ARCHIVE -k QueryRetrieveLevel=IMAGE -k PatientName=smith* -k StudyDate=20240101- -X -od \"{responses}\" 127.0.0.1 {archive.Port}"));
                var answer = DicomFile.Open(Directory.GetFiles(responses).Single()).Dataset;
                Assert.Equal("1.2.826.0.1.3680043.2.1125.4.2", answer.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, ""));
                var implicitOnly = Directory.CreateDirectory(Path.Combine(dir, "implicit")).FullName;     // implicit VR little endian only
                // -xi offers only implicit VR little endian, and the ? wildcard stands for the
                // single ^ between the name parts.
                Assert.Equal(0, Run("findscu", $"-S -xi -aec ARCHIVE -k QueryRetrieveLevel=IMAGE -k PatientName=DOE?JOHN -X -od \"{implicitOnly}\" 127.0.0.1 {archive.Port}"));
                answer = DicomFile.Open(Directory.GetFiles(implicitOnly).Single()).Dataset;
                Assert.Equal("1.2.826.0.1.3680043.2.1125.4.1", answer.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, ""));
                Assert.NotEqual(0, Run("echoscu", $"-aec OTHER 127.0.0.1 {archive.Port}"));   // another AE title is rejected
            }
            finally { archive.Stop(); }
        }

        /// <summary>
        /// Rows and Columns of 2 with 8 bits allocated need 4 pixel bytes, which the OB line gives.
        /// The study and series UIDs are the SOP instance UID plus .1 and .2.
        /// </summary>
        private string MakeImage(string name, string patientName, string studyDate, string sopInstanceUid)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllText(path + ".txt", string.Join("\n",
                "(0002,0002) UI =SecondaryCaptureImageStorage", $"(0002,0003) UI [{sopInstanceUid}]", "(0002,0010) UI =LittleEndianExplicit",
                "(0008,0016) UI =SecondaryCaptureImageStorage", $"(0008,0018) UI [{sopInstanceUid}]", $"(0008,0020) DA [{studyDate}]",
                "(0008,0030) TM [101500]", "(0008,0060) CS [OT]", $"(0010,0010) PN [{patientName}]", "(0010,0020) LO [P1]",
                $"(0020,000d) UI [{sopInstanceUid}.1]", $"(0020,000e) UI [{sopInstanceUid}.2]", "(0028,0002) US 1",
                "(0028,0004) CS [MONOCHROME2]", "(0028,0010) US 2", "(0028,0011) US 2", "(0028,0100) US 8", "(0028,0101) US 8",
                "(0028,0102) US 7", "(0028,0103) US 0", "(7fe0,0010) OB 01\\02\\03\\04"));
            Assert.Equal(0, Run("dump2dcm", $"-g \"{path}.txt\" \"{path}\""));
            File.Delete(path + ".txt");
            return path;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// WaitForExit(30000) bounds each tool to 30 seconds, and on a timeout the assertion fails
        /// before ExitCode is read from a process still running.
        /// </summary>
        private static int Run(string exe, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false }))
            {
                Assert.True(p.WaitForExit(30000), exe + " did not end");
                return p.ExitCode;
            }
        }
    }
}
