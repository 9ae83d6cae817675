/*
 * Tests DataEncapsulator against dcmtk's command-line tools. Source objects are built from text
 * dumps by dump2dcm, Encapsulate or Decapsulate runs on them, and the results are checked both
 * through fo-dicom's dataset and through dcmdump's text output. The tests expect Encapsulate to
 * carry the patient and study over into a new series and instance. It must store the document in
 * the DALTATO PRIVATE block, beside either a 512×512 RGB placeholder image or an Encapsulated PDF.
 * Decapsulate must read the document back, also when another creator's block comes first. Each
 * test gets its own temporary folder, which Dispose removes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Dicom;
using Xunit;

namespace DataEncapsulator.Tests
{
    /// <summary>Encapsulate and Decapsulate on source files made by dcmtk's dump2dcm; what comes out is read back by dcmdump.</summary>
    public class DataEncapsulatorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test creates and deletes a
        /// folder of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "encaps-" + Guid.NewGuid().ToString("N"));

        private const string SourceDump =
            "(0008,0005) CS [ISO_IR 100]\n(0008,0016) UI [1.2.840.10008.5.1.4.1.1.1]\n(0008,0018) UI [1.2.3.4.5.6]\n" +
            "(0008,0020) DA [20240131]\n(0008,0030) TM [101500]\n(0010,0010) PN [Müller^Hans]\n(0010,0020) LO [PID42]\n" +
            "(0010,0030) DA [19700101]\n(0010,0040) CS [M]\n(0020,000d) UI [1.2.3.4]\n(0020,000e) UI [1.2.3.4.1]\n";

        public DataEncapsulatorTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        private static string Run(string program, string args)
        {
            var p = Process.Start(new ProcessStartInfo(program, args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                StandardOutputEncoding = Encoding.GetEncoding(28591)
            });
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            p.WaitForExit();
            // Both output streams go into the failure message, so a failing tool shows its own
            // error text.
            Assert.True(p.ExitCode == 0, program + " " + args + ": " + output);
            return output;
        }

        /// <summary>A Part 10 file made by dump2dcm from a text dump (Latin-1), explicit or implicit VR.</summary>
        private string Dump2Dcm(string dump, bool implicitVR = false)
        {
            string name = Path.Combine(dir, Guid.NewGuid().ToString("N"));
            File.WriteAllText(name + ".txt", dump, Encoding.GetEncoding(28591));
            Run("dump2dcm", (implicitVR ? "+ti " : "+te ") + name + ".txt " + name + ".dcm");
            return name + ".dcm";
        }

        private string DcmDump(DicomFile file)
        {
            string name = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".dcm");
            file.Save(name);
            string dump = Run("dcmdump", "-M +L " + name);
            // dcmtk starts its warnings with 'W: ', so any warning while reading the saved file
            // fails the test, not just outright errors.
            Assert.DoesNotContain("W: ", dump);
            return dump;
        }

        private static byte[] BmpBytes()
        {
            using (var bmp = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                // The one red pixel makes the 3×2 image uneven, and these exact BMP bytes must
                // come back unchanged from the private element.
                bmp.SetPixel(1, 1, Color.Red);
                bmp.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        [Fact]
        public void EncapsulatesDocumentInPlaceholderImageOfSourceStudy()
        {
            var source = DicomFile.Open(Dump2Dcm(SourceDump));
            byte[] bmp = BmpBytes();
            var data = new EncapsulatorData { dicomFileIn = source, dataType = "bmp", documentName = "scan.bmp", encapsulatedData = bmp };

            Assert.True(new DataEncapsulator().Encapsulate(data));

            DicomDataset ds = data.dicomFileOut.Dataset;
            Assert.Equal("PID42", ds.Get<string>(DicomTag.PatientID, 0));
            Assert.Equal("Müller^Hans", ds.Get<string>(DicomTag.PatientName, 0));
            Assert.Equal("1.2.3.4", ds.Get<string>(DicomTag.StudyInstanceUID, 0));
            // The output joins the source study but gets a new series UID and a new instance UID.
            Assert.NotEqual("1.2.3.4.1", ds.Get<string>(DicomTag.SeriesInstanceUID, 0));
            Assert.NotEqual("1.2.3.4.5.6", ds.Get<string>(DicomTag.SOPInstanceUID, 0));
            Assert.Equal(DicomUID.RawDataStorage, ds.Get<DicomUID>(DicomTag.SOPClassUID, 0));
            // The placeholder frame has 512 rows, and a 512×512 RGB frame gives 512×512×3 =
            // 786,432 pixel bytes.
            Assert.Equal(512, ds.Get<int>(DicomTag.Rows, 0));
            byte[] pixels = ds.Get<byte[]>(DicomTag.PixelData, 0);
            Assert.Equal(512 * 512 * 3, pixels.Length);
            Assert.Contains(pixels, b => b > 200); // the white caption on black
            // This is private element 0x12 of creator DALTATO PRIVATE. With that creator at
            // (8001,0010), the element lands at (8001,1012), which the dump below lists.
            Assert.Equal(bmp, ds.Get<byte[]>(new DicomTag(0x8001, 0x12, "DALTATO PRIVATE"), 0));

            string dump = DcmDump(data.dicomFileOut);
            Assert.Contains("(0010,0010) PN [Müller^Hans]", dump);
            Assert.Contains("(0028,0004) CS [RGB]", dump);
            Assert.Contains("(8001,0010) LO [DALTATO PRIVATE]", dump);
            Assert.Contains("(8001,1011) LT [bmp]", dump);
            Assert.Contains("(8001,1013) LT [scan.bmp]", dump);
            Assert.Contains("(8001,1012) UN", dump);
            Assert.Contains("(7fe0,0010) OB", dump);
        }

        [Fact]
        public void EncapsulatesPdfAndReplacesItInAppendMode()
        {
            // Each test PDF here is 15 bytes long, an odd length.
            byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 first%"), second = Encoding.ASCII.GetBytes("%PDF-1.4 second");
            var data = new EncapsulatorData { dicomFileIn = DicomFile.Open(Dump2Dcm(SourceDump)), dataType = "EPDF", documentName = "r.pdf", encapsulatedData = pdf, encapsulatedData2 = pdf };
            var encapsulator = new DataEncapsulator();

            Assert.True(encapsulator.Encapsulate(data));
            DicomDataset ds = data.dicomFileOut.Dataset;
            Assert.Equal(DicomUID.EncapsulatedPDFStorage, ds.Get<DicomUID>(DicomTag.SOPClassUID, 0));
            // The 15-byte PDF is stored padded to an even 16 bytes, with a zero byte at the end.
            Assert.Equal(pdf.Concat(new byte[1]), ds.Get<byte[]>(DicomTag.EncapsulatedDocument, 0));
            string dump = DcmDump(data.dicomFileOut);
            Assert.Contains("=EncapsulatedPDFStorage", dump);
            Assert.Contains("(0042,0011) OB 25\\50\\44\\46", dump);

            string instance = ds.Get<string>(DicomTag.SOPInstanceUID, 0);
            // With no dicomFileIn, Encapsulate works on the given dicomFileOut in place, and the
            // SOPInstanceUID stays the same.
            var append = new EncapsulatorData { dicomFileOut = data.dicomFileOut, dataType = "epdf", encapsulatedData = second, encapsulatedData2 = second };
            Assert.True(encapsulator.Encapsulate(append));
            ds = append.dicomFileOut.Dataset;
            Assert.Equal(second, ds.Get<byte[]>(DicomTag.EncapsulatedDocument, 0));
            Assert.Equal(second, ds.Get<byte[]>(new DicomTag(0x8001, 0x12, "DALTATO PRIVATE"), 0));
            Assert.Equal(instance, ds.Get<string>(DicomTag.SOPInstanceUID, 0));

            // An object of another class keeps its content; only the private copy changes.
            var image = new EncapsulatorData { dicomFileIn = data.dicomFileIn, dataType = "BMP", encapsulatedData = pdf };
            Assert.True(encapsulator.Encapsulate(image));
            append = new EncapsulatorData { dicomFileOut = image.dicomFileOut, dataType = "EPDF", encapsulatedData = second, encapsulatedData2 = second };
            Assert.True(encapsulator.Encapsulate(append));
            Assert.False(append.dicomFileOut.Dataset.Contains(DicomTag.EncapsulatedDocument));
            Assert.Equal(second, append.dicomFileOut.Dataset.Get<byte[]>(new DicomTag(0x8001, 0x12, "DALTATO PRIVATE"), 0));
        }

        [Fact]
        public void DecapsulatesFromMemoryAndFromFilesOnDisk()
        {
            var encapsulator = new DataEncapsulator();
            byte[] bmp = BmpBytes();
            var data = new EncapsulatorData { dicomFileIn = DicomFile.Open(Dump2Dcm(SourceDump)), dataType = "BMP", documentName = @"scans\scan.bmp", encapsulatedData = bmp };
            Assert.True(encapsulator.Encapsulate(data));
            string saved = Path.Combine(dir, "saved.dcm");
            data.dicomFileOut.Save(saved);

            // The same checks run on the object in memory and on a copy read back from disk, so a
            // round trip through a file must lose nothing.
            foreach (DicomFile file in new[] { data.dicomFileOut, DicomFile.Open(saved) })
            {
                var result = new EncapsulatorData { dicomFileIn = file };
                Assert.True(encapsulator.Decapsulate(result));
                Assert.Equal("BMP", result.dataType);
                Assert.Equal(@"scans\scan.bmp", result.documentName);     // LT: one value, backslash and all
                Assert.Equal(bmp, result.encapsulatedData);
            }

            // Written by another program: the block sits at (8001,11xx) behind another creator's, in either VR encoding.
            string dump = SourceDump + "(8001,0010) LO [OTHER]\n(8001,0011) LO [DALTATO PRIVATE]\n(8001,1011) LT [wrong]\n" +
                "(8001,1111) LT [PDF]\n(8001,1112) OB 01\\02\\03\\04\n(8001,1113) LT [report.pdf]\n";
            // OTHER reserves (8001,0010) and DALTATO PRIVATE gets (8001,0011), so its elements sit
            // at (8001,1111) to (8001,1113). The [wrong] value at (8001,1011) belongs to OTHER and
            // must be ignored. Both explicit and implicit VR encodings are tried.
            foreach (bool implicitVR in new[] { false, true })
            {
                var result = new EncapsulatorData { dicomFileIn = DicomFile.Open(Dump2Dcm(dump, implicitVR)) };
                Assert.True(encapsulator.Decapsulate(result));
                Assert.Equal("PDF", result.dataType);
                Assert.Equal("report.pdf", result.documentName);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, result.encapsulatedData);
            }

            // A source with no DALTATO PRIVATE block and data with no input file at all must both
            // give false.
            Assert.False(encapsulator.Decapsulate(new EncapsulatorData { dicomFileIn = DicomFile.Open(Dump2Dcm(SourceDump)) }));
            Assert.False(encapsulator.Decapsulate(new EncapsulatorData()));
        }
    }
}
