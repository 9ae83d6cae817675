using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dicom;
using Dicom.Network;
using DicomArchive;
using Xunit;

namespace DicomNetwork.Tests
{
    /// <summary>The network jobs against real peers: dcmtk's storescp and findscu, and the archive
    /// stand-in serving files made here with dcmtk's dump2dcm.</summary>
    public class DicomNetworkTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dicomnet-" + Guid.NewGuid().ToString("N"));

        public DicomNetworkTests() => Directory.CreateDirectory(Path.Combine(dir, "archive"));

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void CStore_OldClient_FileArrivesAtStorescpWithSuccess()
        {
            var file = MakeImage("archive/a.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.1.1");
            var received = Directory.CreateDirectory(Path.Combine(dir, "received")).FullName;
            int port = FreePort();
            using (var storescp = Start("storescp", $"-aet STORESCP -od \"{received}\" {port}"))
            {
                WaitForListener(port);
                Assert.Equal(DicomStatus.Success, Send(port, file, out _));
                var stored = Directory.GetFiles(received).Single();
                Assert.Equal("DOE^JOHN", DicomFile.Open(stored).Dataset.GetSingleValueOrDefault(DicomTag.PatientName, ""));
            }
        }

        [Fact]
        public void UnreachableOrSilentPeer_NoSuccessAndNoHang()
        {
            var file = MakeImage("archive/a.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.1.1");
            var watch = Stopwatch.StartNew();
            Assert.Null(Send(FreePort(), file, out var error));           // nothing listens: refused at once
            Assert.NotNull(error);
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));

            var silent = new TcpListener(IPAddress.Loopback, 0);          // accepts, never answers: aborted by the caller's timer
            silent.Start();
            try
            {
                watch.Restart();
                Assert.Null(Send(((IPEndPoint)silent.LocalEndpoint).Port, file, out error, abortAfterMs: 1000));
                Assert.NotNull(error);
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));

                watch.Restart();                                           // the new client's own request timeout
                var client = new Dicom.Network.Client.DicomClient("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port, false, "XrayJournal", "ARCHIVE", 1000, 1000);
                client.AddRequestAsync(new DicomCFindRequest(DicomQueryRetrieveLevel.Image)).Wait();
                Assert.Throws<AggregateException>(() => client.SendAsync().Wait(30000));
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
            }
            finally { silent.Stop(); }
        }

        [Fact]
        public void CFind_NewClient_ReturnsMatchingImagesWithTheirDatasets()
        {
            MakeImage("archive/1.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.2.1");
            MakeImage("archive/2.dcm", "DOE^JANE", "20240320", "1.2.826.0.1.3680043.2.1125.2.2");
            MakeImage("archive/3.dcm", "SMITH^ANNA", "20240110", "1.2.826.0.1.3680043.2.1125.2.3");
            MakeImage("archive/4.dcm", "DOE^JOSEF", "20240131", "1.2.826.0.1.3680043.2.1125.2.4");
            var archive = new ArchiveServer(0, "ARCHIVE", Path.Combine(dir, "archive"));
            archive.Start();
            try
            {
                var found = Query(archive.Port, "DOE*", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), 0);
                Assert.Equal(new[] { "DOE^JOHN", "DOE^JOSEF" }, found.Select(d => d.GetSingleValueOrDefault(DicomTag.PatientName, "")));
                Assert.Equal("1.2.826.0.1.3680043.2.1125.2.1", found[0].GetSingleValueOrDefault(DicomTag.SOPInstanceUID, ""));
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, found[0].Get<byte[]>(DicomTag.PixelData, 0));
            }
            finally { archive.Stop(); }
        }

        [Fact]
        public void CFind_OpenRangesSingleDateAndSortOrder()
        {
            MakeImage("archive/1.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.3.1");
            MakeImage("archive/2.dcm", "ADAMS^ANN", "20240320", "1.2.826.0.1.3680043.2.1125.3.2");
            MakeImage("archive/3.dcm", "SMITH^ANNA", "20231231", "1.2.826.0.1.3680043.2.1125.3.3");
            var archive = new ArchiveServer(0, "ARCHIVE", Path.Combine(dir, "archive"));
            archive.Start();
            try
            {
                string[] Names(DateTime? start, DateTime? end, int sort) =>
                    Query(archive.Port, null, start, end, sort).Select(d => d.GetSingleValueOrDefault(DicomTag.PatientName, "")).ToArray();
                Assert.Equal(new[] { "SMITH^ANNA", "DOE^JOHN", "ADAMS^ANN" }, Names(null, null, 1));
                Assert.Equal(new[] { "ADAMS^ANN", "DOE^JOHN" }, Names(new DateTime(2024, 1, 1), null, 0));
                Assert.Equal(new[] { "SMITH^ANNA", "DOE^JOHN" }, Names(null, new DateTime(2024, 1, 5), 1));
                Assert.Equal(new[] { "ADAMS^ANN" }, Names(new DateTime(2024, 3, 20), new DateTime(2024, 3, 20), 0));
                Assert.Empty(Query(archive.Port, "DOE?JAN*", null, null, 0));
            }
            finally { archive.Stop(); }
        }

        [Fact]
        public void Archive_AnswersFindscuAndEchoscu()
        {
            MakeImage("archive/1.dcm", "DOE^JOHN", "20240105", "1.2.826.0.1.3680043.2.1125.4.1");
            MakeImage("archive/2.dcm", "SMITH^ANNA", "20240110", "1.2.826.0.1.3680043.2.1125.4.2");
            var responses = Directory.CreateDirectory(Path.Combine(dir, "responses")).FullName;
            var archive = new ArchiveServer(0, "ARCHIVE", Path.Combine(dir, "archive"));
            archive.Start();
            try
            {
                Assert.Equal(0, Run("echoscu", $"-aec ARCHIVE 127.0.0.1 {archive.Port}"));
                Assert.Equal(0, Run("findscu", $"-S -aec ARCHIVE -k QueryRetrieveLevel=IMAGE -k PatientName=smith* -k StudyDate=20240101- -X -od \"{responses}\" 127.0.0.1 {archive.Port}"));
                var answer = DicomFile.Open(Directory.GetFiles(responses).Single()).Dataset;
                Assert.Equal("1.2.826.0.1.3680043.2.1125.4.2", answer.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, ""));
                var implicitOnly = Directory.CreateDirectory(Path.Combine(dir, "implicit")).FullName;     // implicit VR little endian only
                Assert.Equal(0, Run("findscu", $"-S -xi -aec ARCHIVE -k QueryRetrieveLevel=IMAGE -k PatientName=DOE?JOHN -X -od \"{implicitOnly}\" 127.0.0.1 {archive.Port}"));
                answer = DicomFile.Open(Directory.GetFiles(implicitOnly).Single()).Dataset;
                Assert.Equal("1.2.826.0.1.3680043.2.1125.4.1", answer.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, ""));
                Assert.NotEqual(0, Run("echoscu", $"-aec OTHER 127.0.0.1 {archive.Port}"));   // another AE title is rejected
            }
            finally { archive.Stop(); }
        }

        /// <summary>As PARISMessageHandler's DicomHandler.SendImage sends: the old client, the status
        /// from OnResponseReceived, Abort from a timer.</summary>
        private static DicomStatus Send(int port, string file, out Exception error, int abortAfterMs = 60000)
        {
            var client = new Dicom.Network.DicomClient { Logger = Dicom.Log.LogManager.Default.GetLogger("dicom") };
            var request = new DicomCStoreRequest(DicomFile.Open(file));
            DicomStatus status = null;
            request.OnResponseReceived += (DicomCStoreRequest req, DicomCStoreResponse response) => status = response.Status;
            client.AddRequest(request);
            error = null;
            using (new Timer(_ => client.Abort(), null, abortAfterMs, Timeout.Infinite))
            {
                try { client.Send("127.0.0.1", port, false, "VARIOSTORAGE", "STORESCP"); }
                catch (Exception e) { error = e; }
            }
            return status;
        }

        /// <summary>As XrayJornal's DicomUtils.GetData builds and sends its query.</summary>
        private static System.Collections.Generic.List<DicomDataset> Query(int port, string patientName, DateTime? start, DateTime? end, int sortOrder)
        {
            var ds = new System.Collections.Generic.List<DicomDataset>();
            var client = new Dicom.Network.Client.DicomClient("127.0.0.1", port, false, "XrayJournal", "ARCHIVE", 5000, 10000);
            var request = new DicomCFindRequest(DicomQueryRetrieveLevel.Image);
            request.Dataset.AddOrUpdate(DicomTag.PatientName, string.IsNullOrEmpty(patientName) ? "*" : patientName);
            var studyDate = new DicomDateRange();
            if (start.HasValue) studyDate.Minimum = start.Value;
            if (end.HasValue) studyDate.Maximum = end.Value;
            if (studyDate.Minimum == studyDate.Maximum)
                request.Dataset.AddOrUpdate(DicomTag.StudyDate, studyDate.Minimum);
            else
                request.Dataset.AddOrUpdate(DicomTag.StudyDate, studyDate);
            request.Dataset.AddOrUpdate(DicomTag.Parse("(0009,0020)"), sortOrder.ToString());
            request.Dataset.AddOrUpdate(DicomTag.Parse("(0009,0021)"), "XrayJournal");
            request.OnResponseReceived += (rq, response) =>
            {
                if (response.HasDataset)
                    ds.Add(response.Dataset.Clone());
            };
            client.AddRequestAsync(request).Wait();
            Assert.True(client.SendAsync().Wait(30000));
            return ds;
        }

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

        private static void WaitForListener(int port)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { }
            }
        }

        private static KilledOnDispose Start(string exe, string args) =>
            new KilledOnDispose(Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false }));

        private static int Run(string exe, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false }))
            {
                Assert.True(p.WaitForExit(30000), exe + " did not end");
                return p.ExitCode;
            }
        }

        private sealed class KilledOnDispose : IDisposable
        {
            private readonly Process process;
            public KilledOnDispose(Process process) => this.process = process;
            public void Dispose()
            {
                if (!process.HasExited) process.Kill();
                process.Dispose();
            }
        }
    }
}
