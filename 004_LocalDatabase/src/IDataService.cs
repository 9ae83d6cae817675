/*
 * Declares the persistence contract for a local store of DICOM studies, series, images, worklist
 * entries and custom window levels. Generic save, delete, lookup and expression-filtered query
 * methods sit alongside type-specific ones, and the image storage path is handed in through a
 * write-only property.
 */
using LocalDatabase.ModelPOCO;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace LocalDatabase
{

    public interface IDataService
    {
        /// <summary>
        /// Deletes the object
        /// </summary>
        /// <param name="obj"></param>
        void DeleteObject<T>(T obj);

        /// <summary>
        /// Saves the object
        /// </summary>
        /// <param name="obj"></param>
        T SaveObject<T>(T obj);

        /// <summary>
        /// get the object
        /// </summary>
        /// <param name="id"></param>
        T GetObjectByID<T>(object id);

        void ClearDatabase();

        void DeleteStudy(Study study);
        void DeleteSeries(Series series);

        Study FindStudy(string studyUID);

        IEnumerable<Study> GetStudies();

        bool RegisterImage(Image image);
        bool RegisterImages(Image[] images);
        void SaveObjects<T>(IEnumerable<T> objectList);

        void SaveCustomWindowLevels(IEnumerable<CustomWindowLevel> list);

        IEnumerable<DicomWorklist> GetDicomWorklist();

        void SaveWorklistItem(DicomWorklist item);

        void DeleteWorklistItem(DicomWorklist item);

        IEnumerable<CustomWindowLevel> GetWindowLevels();

        /// <summary>
        /// Write-only: callers can set the path but can never read it back through this interface.
        /// </summary>
        String ImageStoragePath { set; }

        T CloneObject<T>(T source, T destination);

        void UpdateImageCount();

        IEnumerable<Image> GetImages(int seriesId);

        /// <summary>
        /// Takes an expression tree rather than a compiled delegate, so an implementation can
        /// inspect the filter.
        /// </summary>
        IEnumerable<T> GetData<T>(Expression<Func<T, bool>> expression);

        void UpdateImageCount(Series [] series);

        bool SeriesWithThumbExists(string seriesUID);
    }
}
