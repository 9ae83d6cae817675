/*
 * Builds test DICOM files by writing a text dump of attributes and running dump2dcm on it. It also
 * builds the in-memory Patient, Study, Series and Image chain that goes with them. Make is the
 * usual entry point: it creates the object graph and calls Write, then stores the file path Write
 * returns on the Image. NewUid supplies instance UIDs from a shared counter plus a per-process
 * tick stamp, so UIDs differ within a run and between runs.
 */
using LocalDatabase.ModelPOCO;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace LocalDatabase.Tests
{
    /// <summary>
    /// Makes DICOM files with dcmtk's dump2dcm and the Image/Series/Study/Patient objects a viewer fills from them.
    /// </summary>
    static class DicomFiles
    {
        public const string SecondaryCapture = "1.2.840.10008.5.1.4.1.1.7";
        public const string EncapsulatedPdf = "1.2.840.10008.5.1.4.1.1.104.1";
        static int counter;
        /// <summary>
        /// Set once per process from the clock, so UIDs from separate test runs do not collide even
        /// though counter starts again at zero in each.
        /// </summary>
        static readonly string run = DateTime.Now.Ticks.ToString();

        /// <summary>
        /// The pre-increment makes the first UID end in .1, and every later call in the process
        /// gets the next suffix.
        /// </summary>
        public static string NewUid() { return "1.2.826.0.1.3680043.2.1125." + run + "." + ++counter; }

        /// <summary>
        /// Writes &lt;store&gt;/&lt;study&gt;/&lt;sop&gt;.dcm: a 64 x 32 8-bit frame of value 255 (window 128/256) when pixels is set,
        /// or else the given image pixel attributes (dump lines) and pixel data.
        /// </summary>
        public static string Write(string store, string studyUid, string seriesUid, string sopUid, string modality, string sopClass, bool pixels,
            string[] frameLines = null, byte[] frameData = null)
        {
            // One folder per study UID under the store; CreateDirectory returns the existing
            // folder when it is already there.
            var folder = Directory.CreateDirectory(Path.Combine(store, studyUid)).FullName;
            var file = Path.Combine(folder, sopUid + ".dcm");
            var dump = file + ".txt";
            var lines = new[] {
                "(0008,0016) UI [" + sopClass + "]", "(0008,0018) UI [" + sopUid + "]", "(0008,0060) CS [" + modality + "]",
                "(0010,0010) PN [Doe^John]", "(0010,0020) LO [P1]", "(0020,000d) UI [" + studyUid + "]", "(0020,000e) UI [" + seriesUid + "]" }.ToList();
            // Caller-supplied pixel data wins over the pixels flag. frameLines must then be given
            // as well, because AddRange throws on null.
            if (frameData != null) {
                File.WriteAllBytes(file + ".raw", frameData);
                lines.AddRange(frameLines);
                // Pixel data is written as OW only when the lines contain exactly the 16-bit Bits
                // Allocated entry, otherwise as OB. The value is taken from the .raw file, so that
                // file is deleted only after dump2dcm has run.
                lines.Add("(7fe0,0010) " + (frameLines.Contains("(0028,0100) US 16") ? "OW" : "OB") + " =" + file + ".raw");
            } else if (pixels) {
                // 64 columns by 32 rows of one byte each gives 2048 bytes, all set to 255.
                File.WriteAllBytes(file + ".raw", Enumerable.Repeat((byte)255, 64 * 32).ToArray());
                lines.AddRange(new[] { "(0028,0002) US 1", "(0028,0004) CS [MONOCHROME2]", "(0028,0010) US 32", "(0028,0011) US 64",
                    "(0028,0100) US 8", "(0028,0101) US 8", "(0028,0102) US 7", "(0028,0103) US 0",
                    "(0028,1050) DS [128]", "(0028,1051) DS [256]", "(7fe0,0010) OB =" + file + ".raw" });
            }
            File.WriteAllLines(dump, lines);
            // A nonzero exit throws before the cleanup below, which leaves the dump and raw files
            // in the study folder.
            using (var p = Process.Start(new ProcessStartInfo("dump2dcm", "+te \"" + dump + "\" \"" + file + "\"") { UseShellExecute = false })) {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("dump2dcm failed on " + dump);
            }
            File.Delete(dump);
            File.Delete(file + ".raw");
            return file;
        }

        public static Image Make(string store, string patId, string studyUid, string seriesUid, string sopUid, string modality = "CT",
            string sopClass = SecondaryCapture, bool pixels = true, bool openDirect = false, bool temporary = false, string[] frameLines = null, byte[] frameData = null)
        {
            // These patient and study fields are set independently of the attributes written into
            // the file.
            var patient = new Patient { PATID = patId, PATLastName = "Doe", PATFirstName = "John", PATSex = "M", PATBirthDate = new DateTime(1970, 1, 2) };
            var study = new Study { StudyInstanceUID = studyUid, PatientId = patient, DateRegistered = DateTime.Now, IsOpenDirect = openDirect, IsTemporary = temporary };
            var series = new Series { SeriesInstanceUID = seriesUid, StudyId = study, Modality = modality };
            return new Image { SOPInstanceUID = sopUid, SeriesId = series, ImageFilePath = Write(store, studyUid, seriesUid, sopUid, modality, sopClass, pixels, frameLines, frameData) };
        }
    }
}
