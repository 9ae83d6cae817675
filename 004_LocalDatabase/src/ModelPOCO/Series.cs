/*
 * Series record holding its Image list, a first-image thumbnail and view state such as selection
 * and expansion. ImagesCount and the forwarded counts are derived from Images on each read. The
 * *DB counts are plain stored values, and Study sums those instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace LocalDatabase.ModelPOCO
{
    public class Series
    {
        public virtual int Id { get; set; }
        public virtual string SeriesInstanceUID { get; set; }
        public virtual string InternalSeriesDescription { get; set; }
        public virtual string PerformingPhisician { get; set; }
        public virtual string StationName { get; set; }
        public virtual string BodyPart { get; set; }
        public virtual string SeriesDescription { get; set; }
        public virtual string RequestedProcedureDescription { get; set; }
        public virtual string ScheduledProcedureDescription { get; set; }
        /// <summary>
        /// JPEG thumbnail bytes, written by Utils.SetFirstImage and decoded by SeriesThumbnail.
        /// </summary>
        public virtual byte[] FirstImage { get; set; }

        /// <summary>
        /// Decodes FirstImage into a new image on every get. It returns null when there are no
        /// bytes or they cannot be decoded, so callers must handle null and dispose the result.
        /// </summary>
        public virtual System.Drawing.Image SeriesThumbnail
        {
            get
            {
                try
                {
                    if (this.FirstImage == null || this.FirstImage.Length == 0)
                        return null;
                    // The stream is left open: GDI+ reads from it for as long as the image lives.
                    return System.Drawing.Image.FromStream(new MemoryStream(this.FirstImage));
                }
                catch { return null; }
            }
        }

        public virtual decimal TubeCurrent { get; set; }
        public virtual decimal Exposure { get; set; }
        public virtual decimal ExposureTime { get; set; }
        public virtual decimal kVP { get; set; }
        public virtual Study StudyId { get; set; }
        public virtual string Modality { get; set; }

        public virtual IList<Image> Images { get; set; }
        /// <summary>
        /// Returns a new List copy of Images on each get; the empty setter discards any assignment,
        /// so the value is always derived.
        /// </summary>
        public virtual List<Image> ImagesLocal
        {
            get { return this.Images == null ? null : this.Images.ToList(); }
            set { }
        }

        public virtual int ImagesCount
        {
            get { return this.Images == null ? 0 : this.Images.Count(); }
            set { }
        }
        /// <summary>
        /// Counts images whose ForwardStatus is above zero. For example, statuses 0, 1 and 2 give
        /// 2, and a null Images list gives 0. The empty setter ignores writes.
        /// </summary>
        public virtual int ImagesUploadedCount
        {
            get { return this.Images == null ? 0 : this.Images.Where(x => x.ForwardStatus > 0).ToList().Count(); }
            set { }
        }
        public virtual int ImagesDiskForwardedCount
        {
            get { return this.Images == null ? 0 : this.Images.Where(x => x.ForwardToDiskStatus > 0).ToList().Count(); }
            set { }
        }

        public virtual bool IsSelected { get; set; }

        public virtual bool IsExpanded { get; set; }
        /// <summary>
        /// Stored counts that Study.ImagesCount, UploadedCount and ForwordedDiskCount sum; nothing
        /// here computes them from Images.
        /// </summary>
        public virtual int ImagesCountDB { get; set; }
        public virtual int ForwardedCountDB { get; set; }
        public virtual int ForwardedDiskCountDB { get; set; }

        /// <summary>
        /// Sets IsSelected on every image in the list and does nothing when Images is null.
        /// Study.MarkAllSeries calls it for each series.
        /// </summary>
        public virtual void MarkAllImages(bool isMarked)
        {
            if (this.Images == null) return;

            foreach (Image i in this.Images)
            {
                i.IsSelected = isMarked;
            }
        }
        public virtual string AdditionalKey { get; set; }
        public virtual DateTime? SeriesDate { get; set; }
    }
}
