/*
 * Study record linking a Patient to its Series, with display values derived from those series.
 * These include a comma-joined modality list, series and image counts, forwarding totals and the
 * first series' thumbnail. Private fields hold stored values that override the derived ones when
 * they are non-empty or non-zero. Selection flags pass down to series and images through
 * MarkAllSeries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace LocalDatabase.ModelPOCO
{
    public class Study
    {
        /// <summary>
        /// Cache for Modality; an empty string means it has not been computed yet.
        /// </summary>
        private string _modality = "";
        public virtual int Id { get; set; }
        public virtual string StudyInstanceUID { get; set; }
        public virtual Patient PatientId { get; set; }
        public virtual DateTime? StudyDate { get; set; }
        public virtual DateTime? StudyTime { get; set; }
        public virtual int PATSize { get; set; }
        public virtual int PATWeight { get; set; }
        public virtual string StudyDescription { get; set; }
        public virtual DateTime DateRegistered { get; set; }
        public virtual string Accession { get; set; }
        public virtual IList<Series> Series { get; set; }
        public virtual string InstitutionName { get; set; }
        public virtual List<Series> SeriesLocal
        {
            get { return this.Series == null ? null : this.Series.ToList(); }
            set { }
        }

        public virtual string Modality
        {
            get
            {


                try
                {
                    // Builds the list only while the cache is empty. For series with modalities
                    // CT, CT and MR, the groups are CT and MR, giving "CT, MR, ". The result stays
                    // cached, so later changes to Series show only after Modality is set back to
                    // "".
                    if (_modality == "" && this.Series != null)
                    {
                        var modalityGroups = this.Series.GroupBy(x => x.Modality).Select(n => new { Key = n.Key });
                        foreach (var modalityGroup in modalityGroups)
                        {
                            _modality += modalityGroup.Key + ", ";
                        }
                    }
                    // Strips trailing commas and spaces, turning "CT, MR, " into "CT, MR"; this
                    // also applies to a value stored through the setter.
                    _modality = _modality.TrimEnd(new char[] { ',', ' ' });
                }
                catch { }
                return _modality;
            }
            set { _modality = value; }
        }
        private int seriesCount;
        public virtual int SeriesCount
        {
            // A non-zero stored count wins. Zero falls back to counting Series, so storing 0
            // cannot force a zero count when series exist.
            get { return seriesCount == 0 ? (this.Series == null ? 0 : this.Series.Count()) : seriesCount; }
            set { seriesCount = value; }
        }
        public virtual bool IsOpenDirect { get; set; }
        public virtual bool IsTemporary { get; set; }
        public virtual int ImagesCountPacs { get; set; }
        public virtual int SeriesCountPacs { get; set; }
        private int imageCount;

        public virtual int ImagesCount
        {

            // Follows the same rule as SeriesCount, but the fallback sums each series'
            // ImagesCountDB. For example, 10 and 5 give 15, and with no Series and no stored count
            // the result is 0.
            get { return imageCount == 0 && this.Series != null ? this.Series.Sum(x => x.ImagesCountDB) : imageCount;}
            set { imageCount = value; }
        }

        public virtual int UploadedCount
        {
            // Sums the series' ForwardedCountDB values; the empty setter ignores assignments.
            get { return this.Series == null ? 0 : this.Series.Sum(x => x.ForwardedCountDB); }
            set { }
        }
        public virtual int ForwordedDiskCount
        {
            get { return this.Series == null ? 0 : this.Series.Sum(x => x.ForwardedDiskCountDB); }
            set { }
        }
        public virtual string Referrer { get; set; }
        public virtual bool DoDirectRetrieve { get; set; }
        public virtual int? StatusID { get; set; }

        /// <summary>
        /// Selects or clears every series and, through Series.MarkAllImages, every image beneath
        /// it.
        /// </summary>
        public virtual void MarkAllSeries(bool isMarked)
        {
            if (this.Series == null) return;

            foreach (Series s in this.Series)
            {
                s.IsSelected = isMarked;
                s.MarkAllImages(isMarked);

            }
        }

        public virtual System.Drawing.Image FirstSeriesThumb
        {
            get
            {
                // Uses only the first series in list order, and an empty list gives null.
                if (this.Series.Count == 0) return null;
                return this.Series[0].SeriesThumbnail;
            }
        }

        public virtual bool IsOnSelectionDesk { get; set; }



        public virtual bool IsSelected { get; set; }

        public virtual bool IsExpanded { get; set; }
    }
}
