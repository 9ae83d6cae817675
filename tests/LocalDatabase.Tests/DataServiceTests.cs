/*
 * Exercises the viewer's data service through the same entry a viewer uses. The static initialiser
 * deletes viewer.db, selects local SQLite, points the image store at a fresh temporary folder and
 * resolves one IDataService that every test then shares. Because the service, the database and
 * AppSettings are shared, parallel runs are switched off for the assembly and each test keys its
 * rows by fresh UIDs from Uid. Make writes a DICOM file under the store and returns its Image for
 * RegisterImage or RegisterImages, and FindSeries, Thumb and HasBrightPixel read back the rows and
 * thumbnails the service built.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Dicom.Settings;
using LocalDatabase.ModelPOCO;
using System;
using System.Collections.Generic;
using Bitmap = System.Drawing.Bitmap;
using Size = System.Drawing.Size;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LocalDatabase.Tests
{
    /// <summary>
    /// The data service as a viewer reaches it: AppSettings set, then DIFactory.Resolve&lt;IDataService&gt;(), over viewer.db
    /// in the application folder. Each test works on studies of its own.
    /// </summary>
    public class DataServiceTests
    {
        static readonly string store = Path.Combine(Path.GetTempPath(), "viewer-store-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Static initialisers run in textual order, so store is already set when Start copies it
        /// into AppSettings.
        /// </summary>
        static readonly IDataService service = Start();

        static IDataService Start()
        {
            // Starting from no database file keeps counts such as ImagesCountDB free of rows left
            // by an earlier run.
            File.Delete(Path.Combine(Utils.GetApplicationPath(), "viewer.db"));
            AppSettings.DBEngine = AppSettings.DBEngineType.LocalSQLite;
            AppSettings.ImageStorePath = store;
            // The settings above have to be in place before Resolve builds the service.
            return DIFactory.Resolve<IDataService>();
        }

        static string Uid() { return DicomFiles.NewUid(); }

        static Image Make(string patId, string study, string series, string modality = "CT", string sopClass = DicomFiles.SecondaryCapture,
            bool pixels = true, bool openDirect = false, bool temporary = false, string sop = null, string[] frameLines = null, byte[] frameData = null)
        {
            // With no sop a fresh UID is used; passing an existing SOPInstanceUID makes a
            // duplicate of that image.
            return DicomFiles.Make(store, patId, study, series, sop ?? Uid(), modality, sopClass, pixels, openDirect, temporary, frameLines, frameData);
        }

        /// <summary>Dump lines of two 64 x 32 frames with the given bits allocated, samples per pixel and photometric interpretation.</summary>
        static string[] TwoFrames(int bits, int samples, string photometric, params string[] more)
        {
            // Rows is 32 and Columns 64, with two frames, so frameData must hold 2 × 64 × 32
            // samples per plane: 8192 bytes at 16-bit grey and 12288 at 8-bit RGB. Bits stored,
            // high bit, planar configuration and window come in through more.
            return new[] { "(0028,0002) US " + samples, "(0028,0004) CS [" + photometric + "]", "(0028,0008) IS [2]", "(0028,0010) US 32",
                "(0028,0011) US 64", "(0028,0100) US " + bits, "(0028,0103) US 0" }.Concat(more).ToArray();
        }

        static Series FindSeries(string uid) { return service.GetData<Series>(x => x.SeriesInstanceUID == uid).Single(); }

        static Bitmap Thumb(string seriesUid)
        {
            var thumb = FindSeries(seriesUid).SeriesThumbnail;
            Assert.NotNull(thumb);
            Assert.Equal(new Size(128, 128), thumb.Size);
            return new Bitmap(thumb);
        }

        static bool HasBrightPixel(Bitmap bm)
        {
            for (int y = 0; y < bm.Height; y++)
                for (int x = 0; x < bm.Width; x++)
                    if (bm.GetPixel(x, y).GetBrightness() > 0.5) return true;
            return false;
        }

        [Fact]
        public void RegisterImage_FilesUnderExistingLevels_RefusesDuplicate_MakesScaledThumbnail()
        {
            // These registrations put two images in se1 and one in se2 under st1, and one in se3
            // under st2, all for one patient. The fifth call reuses the first SOP instance UID and
            // is refused.
            string pat = Uid(), st1 = Uid(), st2 = Uid(), se1 = Uid(), se2 = Uid(), se3 = Uid();
            var first = Make(pat, st1, se1);
            Assert.True(service.RegisterImage(first));
            Assert.True(service.RegisterImage(Make(pat, st1, se1)));
            Assert.True(service.RegisterImage(Make(pat, st1, se2)));
            Assert.True(service.RegisterImage(Make(pat, st2, se3)));
            Assert.False(service.RegisterImage(Make(pat, st1, se1, sop: first.SOPInstanceUID)));

            // The stored count matches the image rows GetImages returns, so the refused duplicate
            // added to neither.
            Assert.Equal(2, FindSeries(se1).ImagesCountDB);
            Assert.Equal(2, service.GetImages(FindSeries(se1).Id).Count());
            var study1 = service.FindStudy(st1);
            // OrderBy(x => x == se2) sorts se1 (false) before se2 (true), so the check does not
            // depend on the order the service lists series.
            Assert.Equal(new[] { se1, se2 }, study1.Series.Select(x => x.SeriesInstanceUID).OrderBy(x => x == se2).ToArray());
            Assert.Equal(study1.PatientId.Id, service.FindStudy(st2).PatientId.Id);
            Assert.Single(service.GetData<Patient>(x => x.PATID == pat));

            // 64 x 32 white frame scaled to 128 x 64, padded to the square with black bars above and below.
            using (var thumb = Thumb(se1)) {
                // Scaled by two, the frame covers thumbnail rows 32 to 95, so (64, 64) lies in the
                // image and (64, 8) in the top bar.
                Assert.True(thumb.GetPixel(64, 64).GetBrightness() > 0.8);
                Assert.True(thumb.GetPixel(64, 8).GetBrightness() < 0.1);
            }

            // Two frames each, the second all white (4000) or green: the thumbnail shows the first. 16-bit MONOCHROME2,
            // window 1000/1000: 1000 on the left is mid grey, 500 on the right black.
            string mono = Uid(), rgb = Uid();
            // Samples from index 2048 on form the second frame. In the first frame, columns 0 to
            // 31 hold 1000 and columns 32 to 63 hold 500.
            var grey = Enumerable.Range(0, 2 * 64 * 32).Select(i => (ushort)(i >= 64 * 32 ? 4000 : i % 64 < 32 ? 1000 : 500));
            Assert.True(service.RegisterImage(Make(pat, st1, mono, frameData: grey.SelectMany(BitConverter.GetBytes).ToArray(),
                frameLines: TwoFrames(16, 1, "MONOCHROME2", "(0028,0101) US 12", "(0028,0102) US 11", "(0028,1050) DS [1000]", "(0028,1051) DS [1000]"))));
            using (var thumb = Thumb(mono)) {
                // Thumbnail x 32 and 96 fall on frame columns 16 and 48. A window of centre 1000
                // and width 1000 spans about 500 to 1500, which puts 1000 near 128 of 255 and 500
                // at black.
                Assert.InRange(thumb.GetPixel(32, 64).R, 118, 138);
                Assert.True(thumb.GetPixel(96, 64).GetBrightness() < 0.1);
            }
            // 8-bit RGB, interleaved: red on the left, blue on the right.
            var colours = Enumerable.Range(0, 2 * 64 * 32).SelectMany(i => i >= 64 * 32 ? new byte[] { 0, 255, 0 } : i % 64 < 32 ? new byte[] { 255, 0, 0 } : new byte[] { 0, 0, 255 });
            // Each pixel is one red, green, blue triple; the green second frame would show if the
            // wrong frame were drawn.
            Assert.True(service.RegisterImage(Make(pat, st1, rgb, frameData: colours.ToArray(),
                frameLines: TwoFrames(8, 3, "RGB", "(0028,0006) US 0", "(0028,0101) US 8", "(0028,0102) US 7"))));
            using (var thumb = Thumb(rgb)) {
                var left = thumb.GetPixel(32, 64);
                var right = thumb.GetPixel(96, 64);
                Assert.True(left.R > 200 && left.G < 60 && left.B < 60, left.ToString());
                Assert.True(right.B > 200 && right.R < 60 && right.G < 60, right.ToString());
            }
        }

        [Fact]
        public void RegisterImage_DuplicateOfOpenDirectStudy_PromotesIt()
        {
            string st = Uid(), se = Uid();
            var direct = Make(Uid(), st, se, openDirect: true);
            Assert.True(service.RegisterImage(direct));
            Assert.DoesNotContain(service.GetStudies(), x => x.StudyInstanceUID == st);

            // A duplicate of an open-direct image is accepted rather than refused. Afterwards the
            // study is listed, while still only one Image row carries that SOP UID.
            Assert.True(service.RegisterImage(Make(Uid(), st, se, sop: direct.SOPInstanceUID)));
            Assert.Contains(service.GetStudies(), x => x.StudyInstanceUID == st);
            Assert.Single(service.GetData<Image>(x => x.SOPInstanceUID == direct.SOPInstanceUID));
        }

        [Fact]
        public void RegisterImages_FilesBatch_LabelsSrPdfAndPixelFreeSeries()
        {
            string pat = Uid(), st = Uid(), ct = Uid(), sr = Uid(), pdf = Uid(), mg = Uid();
            var batch = new[] {
                Make(pat, st, ct), Make(pat, st, ct), Make(pat, st, sr, "SR", pixels: false),
                Make(pat, st, pdf, "OT", DicomFiles.EncapsulatedPdf, pixels: false), Make(pat, st, mg, "MG", pixels: false) };
            // The duplicate is built after the array so it can take batch[0]'s SOP instance UID.
            batch = batch.Concat(new[] { Make(pat, st, ct, sop: batch[0].SOPInstanceUID) }).ToArray();
            // The batch reports success even though one member is a duplicate; the checks below
            // show the duplicate was not stored.
            Assert.True(service.RegisterImages(batch));

            Assert.Equal(4, service.FindStudy(st).Series.Count);
            Assert.Equal(2, service.GetImages(FindSeries(ct).Id).Count());

            // SR, PDF and a pixel-free MG series: white labels on black squares, each its own.
            var labels = new[] { sr, pdf, mg }.Select(Thumb).ToList();
            // Each of these thumbnails has a black corner and at least one bright pixel.
            foreach (var label in labels) {
                Assert.True(label.GetPixel(0, 0).GetBrightness() < 0.1);
                Assert.True(HasBrightPixel(label));
            }
            // Comparing the encoded bytes as Base64 strings counts distinct images; a count of
            // three means no two thumbnails are the same.
            Assert.Equal(3, labels.Select(b => Convert.ToBase64String(Utils.ImageToByte(b))).Distinct().Count());
        }

        [Fact]
        public void Queries_LeaveOutOpenDirectAndTemporary_FindByUidIdAndFilter()
        {
            string pat = Uid(), st = Uid(), se = Uid(), direct = Uid(), temp = Uid();
            var image = Make(pat, st, se);
            service.RegisterImage(image);
            service.RegisterImage(Make(pat, st, se));
            // The open-direct and temporary studies belong to the same patient, but both must stay
            // out of GetStudies.
            service.RegisterImage(Make(pat, direct, Uid(), openDirect: true));
            service.RegisterImage(Make(pat, temp, Uid(), temporary: true));

            var uids = service.GetStudies().Select(x => x.StudyInstanceUID).ToList();
            Assert.Contains(st, uids);
            Assert.DoesNotContain(direct, uids);
            Assert.DoesNotContain(temp, uids);

            var study = service.FindStudy(st);
            Assert.Null(service.FindStudy(Uid()));
            Assert.Equal(st, service.GetObjectByID<Study>(study.Id).StudyInstanceUID);
            Assert.Equal(2, service.GetImages(study.Series[0].Id).Count());
            Assert.Equal(se, service.GetData<Image>(x => x.SOPInstanceUID == image.SOPInstanceUID).Single().SeriesId.SeriesInstanceUID);
            Assert.True(service.SeriesWithThumbExists(se));
            Assert.False(service.SeriesWithThumbExists(Uid()));
        }

        [Fact]
        public void DeleteSeriesAndStudy_RemoveRowsAndImageFiles()
        {
            string st = Uid(), se1 = Uid(), se2 = Uid();
            var a = Make(Uid(), st, se1);
            var b = Make(Uid(), st, se2);
            service.RegisterImage(a);
            service.RegisterImage(b);

            service.DeleteSeries(FindSeries(se1));
            Assert.Empty(service.GetData<Series>(x => x.SeriesInstanceUID == se1));
            Assert.Empty(service.GetData<Image>(x => x.SOPInstanceUID == a.SOPInstanceUID));
            // DeleteSeries removes the series' file before returning and leaves the other series'
            // file in place.
            Assert.False(File.Exists(a.ImageFilePath));
            Assert.True(File.Exists(b.ImageFilePath));

            service.DeleteStudy(service.FindStudy(st));
            Assert.Null(service.FindStudy(st));
            Assert.Empty(service.GetData<Image>(x => x.SOPInstanceUID == b.SOPInstanceUID));
            // The files go on a background task after the commit.
            for (int i = 0; i < 50 && Directory.Exists(Path.Combine(store, st)); i++) Thread.Sleep(100);
            // Study folders sit under the store, named by StudyInstanceUID. The loop above waits
            // up to 50 × 100 ms for the background removal.
            Assert.False(Directory.Exists(Path.Combine(store, st)));
        }

        [Fact]
        public void DeleteSeries_StudyFolderGone_RemovesRowsWithoutError()
        {
            string st = Uid(), se = Uid();
            service.RegisterImage(Make(Uid(), st, se));
            // Removing the folder first checks that DeleteSeries still drops the rows when the
            // files are already gone.
            Directory.Delete(Path.Combine(store, st), true);
            service.DeleteSeries(FindSeries(se));
            Assert.Empty(service.GetData<Series>(x => x.SeriesInstanceUID == se));
        }

        [Fact]
        public void ClearDatabase_RemovesEveryStudy()
        {
            service.RegisterImage(Make(Uid(), Uid(), Uid()));
            service.RegisterImage(Make(Uid(), Uid(), Uid(), openDirect: true));
            // This also removes the open-direct study and the rows of every other test; with
            // parallel runs off, no other test is part way through when it does.
            service.ClearDatabase();
            Assert.Empty(service.GetData<Study>(x => true));
            Assert.Empty(service.GetData<Series>(x => true));
            Assert.Empty(service.GetData<Image>(x => true));
        }

        [Fact]
        public void Worklist_SaveListDelete_And_ObjectsSaveDelete()
        {
            var item = new DicomWorklist { StudyInstanceUID = Uid(), PatID = "W1", PatLastName = "Doe", PatDOB = new DateTime(1970, 1, 2), Date = DateTime.Today, Time = DateTime.Now };
            service.SaveWorklistItem(item);
            // Saving gives the item a positive ID, and deleting sets it back to 0.
            Assert.True(item.ID > 0);
            Assert.Equal("W1", service.GetDicomWorklist().Single(x => x.ID == item.ID).PatID);
            var id = item.ID;
            service.DeleteWorklistItem(item);
            Assert.Equal(0, item.ID);
            Assert.DoesNotContain(service.GetDicomWorklist(), x => x.ID == id);

            // The hash of a fresh UID gives an int StudyID that is unlikely to be shared with
            // other tests' forwards.
            var study = Uid().GetHashCode();
            var one = service.SaveObject(new DicomForward { StudyID = study, TargetAET = "A", TargetIP = "127.0.0.1", TargetPort = 104 });
            Assert.True(one.ID > 0);
            service.SaveObjects(new[] { new DicomForward { StudyID = study, TargetAET = "B" }, new DicomForward { StudyID = study, TargetAET = "C" } });
            // Sorting makes the check independent of row order. A came through SaveObject, and B
            // and C through SaveObjects.
            Assert.Equal(new[] { "A", "B", "C" }, service.GetData<DicomForward>(x => x.StudyID == study).Select(x => x.TargetAET).OrderBy(x => x).ToArray());
            service.DeleteObject(one);
            Assert.Null(service.GetObjectByID<DicomForward>(one.ID));
            Assert.Equal(2, service.GetData<DicomForward>(x => x.StudyID == study).Count());
        }

        [Fact]
        public void FailedDeleteAndSaves_ReachTheCaller()
        {
            // The study object the image was registered with: its series list was never loaded.
            string st = Uid();
            var image = Make(Uid(), st, Uid());
            Assert.True(service.RegisterImage(image));
            // image.SeriesId.StudyId is the study object the image was registered with.
            // DeleteStudy on it throws, and the study can still be found afterwards.
            Assert.ThrowsAny<Exception>(() => service.DeleteStudy(image.SeriesId.StudyId));
            Assert.NotNull(service.FindStudy(st));

            // Copies read before their rows were deleted.
            var item = new DicomWorklist { StudyInstanceUID = Uid(), PatID = "W2", PatLastName = "Doe", PatDOB = new DateTime(1970, 1, 2), Date = DateTime.Today, Time = DateTime.Now };
            service.SaveWorklistItem(item);
            var staleItem = service.GetObjectByID<DicomWorklist>(item.ID);
            service.DeleteWorklistItem(item);
            staleItem.PatLastName = "Roe";
            // staleItem is a separate copy read before the delete; saving it after its row is gone
            // raises InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => service.SaveWorklistItem(staleItem));

            var study = Uid().GetHashCode();
            var forward = service.SaveObject(new DicomForward { StudyID = study, TargetAET = "A" });
            var staleForward = service.GetObjectByID<DicomForward>(forward.ID);
            service.DeleteObject(forward);
            Assert.ThrowsAny<Exception>(() => service.SaveObjects(new[] { new DicomForward { StudyID = study, TargetAET = "B" }, staleForward }));
            // Neither B nor the stale forward is stored, so the failed batch left no rows behind.
            Assert.Empty(service.GetData<DicomForward>(x => x.StudyID == study));
        }

        [Fact]
        public void UpdateImageCount_SetsStoredCountsFromImageRows()
        {
            string st = Uid(), se1 = Uid(), se2 = Uid();
            var sent = Make(Uid(), st, se1);
            service.RegisterImage(sent);
            service.RegisterImage(Make(Uid(), st, se1));
            service.RegisterImage(Make(Uid(), st, se2));
            var image = service.GetData<Image>(x => x.SOPInstanceUID == sent.SOPInstanceUID).Single();
            image.ForwardStatus = 1;
            image.ForwardToDiskStatus = 1;
            service.SaveObject(image);
            // spoil writes 9 into ImagesCountDB of both series, so each recount has something to
            // overwrite.
            Action spoil = () => service.SaveObjects(new[] { se1, se2 }.Select(FindSeries).Select(x => { x.ImagesCountDB = 9; return x; }).ToList());

            spoil();
            service.UpdateImageCount(new[] { FindSeries(se1) });
            // Only se1 was passed. Its counts become 2 images, 1 forwarded and 1 forwarded to
            // disk, from the flags set above, while se2 keeps the spoiled 9.
            Assert.Equal(new[] { 2, 1, 1, 9 }, new[] { FindSeries(se1).ImagesCountDB, FindSeries(se1).ForwardedCountDB, FindSeries(se1).ForwardedDiskCountDB, FindSeries(se2).ImagesCountDB });

            spoil();
            // Without arguments every series is recounted, which brings se2 back to 1.
            service.UpdateImageCount();
            Assert.Equal(new[] { 2, 1 }, new[] { FindSeries(se1).ImagesCountDB, FindSeries(se2).ImagesCountDB });
        }

        [Fact]
        public void WindowLevels_KeptInPresetFile_EmptyWithoutOne()
        {
            // The presets live in WindowPresets.xml in the application folder; without that file
            // GetWindowLevels returns an empty list.
            File.Delete(Path.Combine(Utils.GetApplicationPath(), "WindowPresets.xml"));
            Assert.Empty(service.GetWindowLevels());
            service.SaveCustomWindowLevels(new[] { new CustomWindowLevel { ID = "1", Name = "Bone", WL = 300, WW = 1500 }, new CustomWindowLevel { ID = "2", Name = "Lung", WL = -600, WW = 1200 } });
            var levels = service.GetWindowLevels().ToList();
            // Names come back in the order saved, with WL and WW as given.
            Assert.Equal(new[] { "Bone", "Lung" }, levels.Select(x => x.Name));
            Assert.Equal(-600, levels[1].WL);
            Assert.Equal(1500, levels[0].WW);
        }

        [Fact]
        public void CloneObject_CopiesStudyOntoAnother()
        {
            var source = new Study { Id = 7, StudyInstanceUID = "1.2.3", StudyDescription = "Chest", Accession = "A1", IsOpenDirect = true, Series = new List<Series>() };
            var destination = new Study { StudyInstanceUID = "9.9" };
            // CloneObject writes the source's values over the destination, including its
            // StudyInstanceUID, and returns that same instance.
            var result = service.CloneObject(source, destination);
            Assert.Same(destination, result);
            Assert.Equal(new object[] { 7, "1.2.3", "Chest", "A1", true }, new object[] { result.Id, result.StudyInstanceUID, result.StudyDescription, result.Accession, result.IsOpenDirect });
        }

        [Fact]
        public void ConnectionHelper_PointsXpoAtViewerMdbInTheApplicationFolder()
        {
            // A null data layer and a live session beforehand prove that Connect sets the one and
            // clears the other.
            XpoDefault.DataLayer = null;
            XpoDefault.Session = new Session();
            ConnectionHelper.Connect(default(AutoCreateOption));
            Assert.NotNull(XpoDefault.DataLayer);
            Assert.Null(XpoDefault.Session);
            Assert.NotNull(ConnectionHelper.GetDataLayer(default(AutoCreateOption)));

            // The expected path joins ApplicationBase and viewer.mdb with a backslash. Both
            // GetConnectionProvider overloads must yield an Access provider whose connection
            // string ends with that path.
            string mdb = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\viewer.mdb";
            IDisposable[] disposables;
            foreach (var store in new[] { ConnectionHelper.GetConnectionProvider(default(AutoCreateOption)),
                ConnectionHelper.GetConnectionProvider(default(AutoCreateOption), out disposables) })
                Assert.EndsWith(mdb, ((AccessConnectionProvider)store).ConnectionString);
        }
    }
}
