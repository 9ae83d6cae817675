/*
 * Persisted image record that ImageMap reads and writes. It holds acquisition values, a link to
 * its parent Series, forwarding status flags, a selection flag and JPEG thumbnail bytes.
 * ImageThumbnail decodes those bytes into a GDI+ image each time it is read.
 */
using System.Drawing;
using System.IO;

namespace LocalDatabase.ModelPOCO
{
    public class Image
    {

        public virtual int Id { get; set; }
        public virtual string SOPInstanceUID { get; set; }
        public virtual decimal kVP { get; set; }

        public virtual decimal TubeCurrentInmA { get; set; }
        public virtual decimal TubeCurrentInuA { get; set; }
        public virtual decimal TubeCurrent { get; set; }
        public virtual decimal Exposure { get; set; }
        public virtual decimal ExposureInmAs { get; set; }
        public virtual decimal ExposedArea { get; set; }
        public virtual decimal ExposureTime { get; set; }
        public virtual decimal ExposureTimeInms { get; set; }
        public virtual float CTDIVol { get; set; }

        public virtual int ImageNr { get; set; }

        /// <summary>
        /// Holds the parent Series object despite the name; ImageMap stores it as a many-to-one
        /// reference in the SeriesId column.
        /// </summary>
        public virtual Series SeriesId { get; set; }

        public virtual decimal DAP { get; set; }
        public virtual byte[] ImageJPeg { get; set; }
        /// <summary>
        /// Decodes ImageJPeg again on every get, so each call returns a new image that the caller
        /// should dispose. Missing or empty bytes and any decoding failure give null instead of an
        /// exception.
        /// </summary>
        public virtual System.Drawing.Image ImageThumbnail
        {
            get
            {
                try
                {
                    if (this.ImageJPeg == null || this.ImageJPeg.Length == 0)
                        return null;
                    // The stream is left open: GDI+ reads from it for as long as the image lives.
                    return System.Drawing.Image.FromStream(new MemoryStream(this.ImageJPeg));
                }
                catch { return null; }
            }
        }
        public virtual string OperatorsName { get; set; }
        public virtual string ImageFilePath { get; set; }
        /// <summary>
        /// Series counts an image as uploaded when ForwardStatus is above zero and as written to
        /// disk when ForwardToDiskStatus is above zero.
        /// </summary>
        public virtual int ForwardStatus { get; set; }
        public virtual int DicomForwardStatus { get; set; }
        public virtual int ForwardToDiskStatus { get; set; }
        public virtual bool IsSelected { get; set; }

        public virtual int Cols { get; set; }
        public virtual int Rows { get; set; }

    }
}
