/*
 * Stores and reads the viewer's DICOM records (patients, studies, series, images and worklist
 * items) through NHibernate, and removes image files from disk when studies or series are deleted.
 * Each database method opens its own short session from NHibernateHelper and, when it writes, its
 * own transaction, so the objects it returns are used after their session has closed. The only
 * state kept between calls is two static fields: the image storage root, shared by all instances,
 * and an AutoMapper mapper rebuilt by each constructor. Registration walks from an image up to its
 * patient and reuses the first existing row it finds. Window-level presets live in an XML file in
 * the application folder, not in the database.
 */
using AutoMapper;
using Dicom.Settings;
using LocalDatabase.ModelPOCO;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace LocalDatabase {
    public class DataService : IDataService {
        /// <summary>
        /// Static, so a value set through ImageStoragePath on any instance changes the folder that
        /// every instance uses when deleting files.
        /// </summary>
        static string imageStoragePath = AppSettings.ImageStorePath;
        /// <summary>
        /// Shared by all instances; each constructor replaces it with a new mapper built by
        /// SetupMappings.
        /// </summary>
        static IMapper mapper;

        public DataService() {
            SetupMappings();
        }

        /// <summary>
        /// Write-only; it redirects where DeleteSeries and DeleteImages look for image files.
        /// </summary>
        public string ImageStoragePath {
            set { imageStoragePath = value; }
        }
        
        /// <summary>
        /// Each study goes to DeleteStudy, which opens its own session and transaction, so a
        /// failure partway through keeps the studies already deleted and the exception reaches the
        /// caller.
        /// </summary>
        public void ClearDatabase() {
            using (var session = NHibernateHelper.OpenSession()) {
                var all = session.Query<Study>();
                foreach (var study in all) {
                    DeleteStudy(study);
                }
            }
        }

        public void DeleteSeries(Series series) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    // The SOP instance UIDs are read before the rows go, because they are needed
                    // afterwards to pick out this series' files on disk.
                    var imageUids = session.Query<Image>().Where(x => x.SeriesId.Id == series.Id).Select(x => x.SOPInstanceUID).ToList();
                    // Image rows are removed before the series row they point to through SeriesId;
                    // UniqueResult just runs the statement.
                    session.CreateSQLQuery("delete from Images where SeriesId=:seriesId").SetInt32("seriesId", series.Id).UniqueResult();
                    session.CreateSQLQuery("delete from Series where Id=:Id").SetInt32("Id", series.Id).UniqueResult();
                    tran.Commit();

                    var folder = Path.Combine(imageStoragePath, series.StudyId.StudyInstanceUID) + @"\";
                    // A study folder that no longer exists leaves no files to remove.
                    if (!Directory.Exists(folder)) {
                        return;
                    }
                    var fileNames = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                        .Where(x => imageUids.Contains(Path.GetFileNameWithoutExtension(x)));

                    // A file that cannot be deleted is skipped; the database rows stay deleted
                    // either way.
                    foreach (var fileName in fileNames) {
                        try {
                            File.Delete(fileName);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the images of each series, then the series, then the study in one transaction,
        /// and only after the commit clears the study's files.
        /// </summary>
        public void DeleteStudy(Study study) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    try {
                        // Only series present in the passed study's Series collection have their
                        // images removed.
                        foreach (var series in study.Series) {
                            session.CreateSQLQuery("delete from Images where SeriesId=:imageId").SetInt32("imageId", series.Id).UniqueResult();
                        }
                        session.CreateSQLQuery("delete from Series where StudyId=:studyId").SetInt32("studyId", study.Id).UniqueResult();
                        session.CreateSQLQuery("delete from Studies where Id=:studyId").SetInt32("studyId", study.Id).UniqueResult();
                        tran.Commit();

                        // The file cleanup runs in the background without being awaited, so the
                        // caller does not wait for it and its errors never reach the caller.
                        Task.Run(() => {
                            DeleteImages(study);
                        });
                    }
                    catch {
                        // Any failure rolls back all three deletes and goes on to the caller.
                        tran.Rollback();
                        throw;
                    }
                }
            }
        }

        public Study FindStudy(string studyUID) {
            using (var session = NHibernateHelper.OpenSession()) {
                // Returns null when no study has the UID.
                return session.Query<Study>().FirstOrDefault(x => x.StudyInstanceUID == studyUID);
            }
        }

        public IEnumerable<Study> GetStudies() {
            using (var session = NHibernateHelper.OpenSession()) {
                // ToList runs the query before the session closes; studies flagged as opened
                // directly or temporary are left out.
                return session.Query<Study>().Where(x => !(x.IsOpenDirect || x.IsTemporary)).ToList();
            }
        }

        /// <summary>
        /// Registers a batch in one transaction. Images whose SOP instance UID is already stored
        /// are skipped. For each new image the code reuses an existing series (by SeriesInstanceUID
        /// and AdditionalKey), else an existing study (by StudyInstanceUID), else an existing
        /// patient (by PATID and last name), else it saves the whole new chain. It returns false
        /// when the commit fails and is rolled back; errors raised before the commit reach the
        /// caller. Unlike RegisterImage, it does not change ImagesCountDB.
        /// </summary>
        public Boolean RegisterImages(Image[] images) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    for (int i = 0; i < images.Length; i++) {
                        var image = images[i];
                        var existingImage = session.Query<Image>().FirstOrDefault(x => x.SOPInstanceUID == image.SOPInstanceUID);
                        if (existingImage == null) {
                            var existingSeries = session.Query<Series>().FirstOrDefault(x => x.SeriesInstanceUID == image.SeriesId.SeriesInstanceUID && x.AdditionalKey == image.SeriesId.AdditionalKey);

                            if (existingSeries != null) {
                                image.SeriesId = existingSeries;
                                session.SaveOrUpdate(image);
                            }
                            else {
                                // Only a series that is not yet stored gets its first image set,
                                // from the path of the image that creates it.
                                Utils.SetFirstImage(image.SeriesId, image.ImageFilePath);

                                var existingStudy = session.Query<Study>().FirstOrDefault(x => x.StudyInstanceUID == image.SeriesId.StudyId.StudyInstanceUID);
                                if (existingStudy != null) {
                                    image.SeriesId.StudyId = existingStudy;
                                    session.SaveOrUpdate(image.SeriesId);
                                    session.SaveOrUpdate(image);
                                }
                                else {
                                    var existingPatient = session.Query<Patient>().FirstOrDefault(x => x.PATID == image.SeriesId.StudyId.PatientId.PATID && x.PATLastName == image.SeriesId.StudyId.PatientId.PATLastName);
                                    if (existingPatient != null) {
                                        image.SeriesId.StudyId.PatientId = existingPatient;
                                        session.SaveOrUpdate(image.SeriesId.StudyId);
                                        session.SaveOrUpdate(image.SeriesId);
                                        session.SaveOrUpdate(image);
                                    }
                                    else {
                                        // Parents are saved before children (patient, study,
                                        // series, image), so each row's reference is already saved
                                        // when the next one is.
                                        session.SaveOrUpdate(image.SeriesId.StudyId.PatientId);
                                        session.SaveOrUpdate(image.SeriesId.StudyId);
                                        session.SaveOrUpdate(image.SeriesId);
                                        session.SaveOrUpdate(image);
                                    }
                                }
                            }
                        }
                    }

                    try {
                        tran.Commit();
                        return true;
                    }
                    catch {
                        tran.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when something was stored. For a duplicate SOP instance UID, it clears the
        /// open-direct flag on the stored study if the incoming study is not open-direct, which
        /// makes the study appear in GetStudies, and otherwise returns false with no change. New
        /// images follow the same series, study, patient lookup as RegisterImages.
        /// </summary>
        public Boolean RegisterImage(Image image) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    var existingImage = session.Query<Image>().FirstOrDefault(x => x.SOPInstanceUID == image.SOPInstanceUID);

                    if (existingImage != null) {
                        if (existingImage.SeriesId.StudyId.IsOpenDirect && !image.SeriesId.StudyId.IsOpenDirect) {
                            existingImage.SeriesId.StudyId.IsOpenDirect = false;
                            session.SaveOrUpdate(existingImage.SeriesId.StudyId);
                            tran.Commit();
                            return true;
                        }
                        return false;
                    }

                    var existingSeries = session.Query<Series>().FirstOrDefault(x => x.SeriesInstanceUID == image.SeriesId.SeriesInstanceUID && x.AdditionalKey == image.SeriesId.AdditionalKey);

                    if (existingSeries != null) {
                        image.SeriesId = existingSeries;
                        // The stored series count goes up by one in memory before saving, so a
                        // series holding 5 images is saved with 6 without a recount.
                        image.SeriesId.ImagesCountDB++;
                        session.SaveOrUpdate(image);
                        tran.Commit();
                        return true;
                    }
                    else {
                        Utils.SetFirstImage(image.SeriesId, image.ImageFilePath);

                        var existingStudy = session.Query<Study>().FirstOrDefault(x => x.StudyInstanceUID == image.SeriesId.StudyId.StudyInstanceUID);
                        if (existingStudy != null) {
                            image.SeriesId.StudyId = existingStudy;
                            image.SeriesId.ImagesCountDB++;
                            session.SaveOrUpdate(image.SeriesId);
                            session.SaveOrUpdate(image);
                            tran.Commit();
                            return true;
                        }
                        else {
                            // Here a patient matches only when ID, last name, birth date and sex
                            // all agree.
                            var existingPatient = session.Query<Patient>().FirstOrDefault(x => x.PATID == image.SeriesId.StudyId.PatientId.PATID && x.PATLastName == image.SeriesId.StudyId.PatientId.PATLastName
                                    && x.PATBirthDate == image.SeriesId.StudyId.PatientId.PATBirthDate && x.PATSex == image.SeriesId.StudyId.PatientId.PATSex);
                            if (existingPatient != null) {
                                image.SeriesId.ImagesCountDB++;
                                image.SeriesId.StudyId.PatientId = existingPatient;
                                session.SaveOrUpdate(image.SeriesId.StudyId);
                                session.SaveOrUpdate(image.SeriesId);
                                session.SaveOrUpdate(image);
                                tran.Commit();
                                return true;
                            }
                            else {
                                image.SeriesId.ImagesCountDB++;
                                session.SaveOrUpdate(image.SeriesId.StudyId.PatientId);
                                session.SaveOrUpdate(image.SeriesId.StudyId);
                                session.SaveOrUpdate(image.SeriesId);
                                session.SaveOrUpdate(image);
                                tran.Commit();
                                return true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One failing object rolls back the whole batch, and its error goes on to the caller.
        /// </summary>
        public void SaveObjects<T>(IEnumerable<T> objectList) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    try {
                        foreach (var obj in objectList) {
                            session.SaveOrUpdate(obj);
                        }
                        tran.Commit();
                    }
                    catch {
                        tran.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the whole preset file each time; the list is turned into a List so that it is
        /// serialized as the same type GetWindowLevels reads back.
        /// </summary>
        public void SaveCustomWindowLevels(IEnumerable<CustomWindowLevel> list) {
            var path = Path.Combine(Utils.GetApplicationPath(), "WindowPresets.xml");
            var str = Utils.SerializeObject<List<CustomWindowLevel>>(list.ToList());
            File.WriteAllText(path, str);
        }

        public IEnumerable<CustomWindowLevel> GetWindowLevels() {
            var path = Path.Combine(Utils.GetApplicationPath(), "WindowPresets.xml");
            // A missing file yields an empty list, not null.
            if (!File.Exists(path)) {
                return new List<CustomWindowLevel>();
            }

            var str = File.ReadAllText(path);
            return Utils.DeserializeObject<List<CustomWindowLevel>>(str);
        }

        #region DicomWorklist

        public IEnumerable<DicomWorklist> GetDicomWorklist() {
            using (var session = NHibernateHelper.OpenSession()) {
                // Returns every worklist row, unfiltered.
                return session.Query<DicomWorklist>().ToList();
            }
        }

        /// <summary>
        /// Returns the same instance on success. If saving or committing throws, the transaction is
        /// rolled back and default(T) is returned, which is null for reference types.
        /// </summary>
        public T SaveObject<T>(T obj) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    try {
                        session.SaveOrUpdate(obj);
                        tran.Commit();
                        return obj;
                    }
                    catch {
                        tran.Rollback();
                        return default(T);
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions are not caught here; if Delete throws, the transaction is disposed without a
        /// commit and the error reaches the caller.
        /// </summary>
        public void DeleteObject<T>(T obj) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    session.Delete(obj);
                    tran.Commit();
                }
            }
        }

        public void SaveWorklistItem(DicomWorklist item) {
            // A null result means SaveObject rolled back, so the failure is raised here instead of
            // being returned.
            if (this.SaveObject(item) == null) {
                throw new InvalidOperationException("The worklist item was not saved.");
            }
        }

        public void DeleteWorklistItem(DicomWorklist item) {
            this.DeleteObject(item);
            // The object stops carrying the identifier of the row that was just deleted.
            item.ID = 0;
        }

        public T GetObjectByID<T>(object id) {
            using (var session = NHibernateHelper.OpenSession()) {
                // ISession.Get returns null when no row has this id.
                return session.Get<T>(id);
            }
        }

        #endregion

        /// <summary>
        /// Clears a study's files in three steps, and each one ignores its own errors so the next
        /// still runs: files directly in the study folder, then a nested folder named after the
        /// same UID (for example root\1.2.3\1.2.3), then the whole study folder recursively.
        /// </summary>
        void DeleteImages(Study study) {
            var folder = Path.Combine(imageStoragePath, study.StudyInstanceUID) + @"\";
            var source = Path.Combine(folder, study.StudyInstanceUID);
            if (Directory.Exists(folder)) {
                Array.ForEach(Directory.GetFiles(folder), x => {
                    try {
                        File.Delete(x);
                    }
                    catch { }
                });
            }

            if (Directory.Exists(source)) {
                DirectoryInfo directoryInfo = new DirectoryInfo(source);
                Array.ForEach(directoryInfo.GetFiles("*.*", SearchOption.AllDirectories), x => {
                    try {
                        x.Delete();
                    }
                    catch { }
                });
                try {
                    directoryInfo.Delete(true);
                }
                catch { }
            }

            try {
                Directory.Delete(folder, true);
            }
            catch { }
        }

        /// <summary>
        /// Copies source's members onto destination through the shared mapper and returns
        /// destination; only a Study-to-Study map is configured, so T is expected to be Study.
        /// </summary>
        public T CloneObject<T>(T source, T destination) {
            return mapper.Map(source, destination);
        }

        public void UpdateImageCount() {
            // The predicate matches every series, so all of them are reloaded and recounted in one
            // transaction.
            UpdateImageCount(GetData<Series>(x => true).ToArray());
        }

        /// <summary>
        /// Counts the series' images from the database: all of them, those with ForwardStatus above
        /// 0, and those with ForwardToDiskStatus above 0. For example, 10 images with 4 forwarded
        /// and none sent to disk give 10, 4 and 0. A failed commit is rolled back and swallowed,
        /// but the passed object keeps the new counts.
        /// </summary>
        public void UpdateImageCount(Series serie) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    var imagesCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id);
                    var forwardedCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id && x.ForwardStatus > 0);
                    var forwardedDiskCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id && x.ForwardToDiskStatus > 0);

                    if (serie.ImagesCountDB != imagesCount) {
                        serie.ImagesCountDB = imagesCount;
                    }

                    if (serie.ForwardedCountDB != forwardedCount) {
                        serie.ForwardedCountDB = forwardedCount;
                    }

                    if (serie.ForwardedDiskCountDB != forwardedDiskCount) {
                        serie.ForwardedDiskCountDB = forwardedDiskCount;
                    }

                    session.SaveOrUpdate(serie);

                    try {
                        tran.Commit();
                    }
                    catch {
                        tran.Rollback();
                    }
                }
            }
        }

        /// <summary>
        /// Same recount as the single-series overload, but in one transaction, so one failed commit
        /// discards the counts for all the series.
        /// </summary>
        public void UpdateImageCount(Series[] series) {
            using (var session = NHibernateHelper.OpenSession()) {
                using (var tran = session.BeginTransaction()) {
                    foreach (var serie in series) {
                        var imagesCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id);
                        var forwardedCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id && x.ForwardStatus > 0);
                        var forwardedDiskCount = session.Query<Image>().Count(x => x.SeriesId.Id == serie.Id && x.ForwardToDiskStatus > 0);

                        if (serie.ImagesCountDB != imagesCount) {
                            serie.ImagesCountDB = imagesCount;
                        }

                        if (serie.ForwardedCountDB != forwardedCount) {
                            serie.ForwardedCountDB = forwardedCount;
                        }

                        if (serie.ForwardedDiskCountDB != forwardedDiskCount) {
                            serie.ForwardedDiskCountDB = forwardedDiskCount;
                        }

                        session.SaveOrUpdate(serie);
                    }

                    try {
                        tran.Commit();
                    }
                    catch {
                        tran.Rollback();
                    }
                }
            }
        }

        public IEnumerable<Image> GetImages(int seriesId) {
            return GetData<Image>(x => x.SeriesId.Id == seriesId).ToList();
        }

        /// <summary>
        /// The expression is turned into SQL by NHibernate's LINQ provider, so it may use only
        /// mapped members; ToList runs it before the session closes.
        /// </summary>
        public IEnumerable<T> GetData<T>(System.Linq.Expressions.Expression<Func<T, Boolean>> expression) {
            using (var session = NHibernateHelper.OpenSession()) {
                return session.Query<T>().Where(expression).ToList();
            }
        }

        static void SetupMappings() {
            var mapperConfiguration = new MapperConfiguration(cfg => {
                // The only map, used by CloneObject to copy one study onto another.
                cfg.CreateMap<Study, Study>();
            });

            mapper = mapperConfiguration.CreateMapper();
        }

        public Boolean SeriesWithThumbExists(string seriesUID) {
            using (var session = NHibernateHelper.OpenSession()) {
                // A series counts only when its FirstImage is set, which is what RegisterImage and
                // RegisterImages fill in for a new series.
                return session.Query<Series>().Count(x => x.SeriesInstanceUID == seriesUID && x.FirstImage != null) > 0;
            }
        }
    }
}
