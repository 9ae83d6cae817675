/*
 * Maps the Image class to the Images table with Fluent NHibernate. Each row has an identity key, a
 * many-to-one link to its Series stored in SeriesId, and scalar exposure, dose and status columns.
 * The JPEG thumbnail bytes go into a nullable blob column.
 */
using System;
using System.Linq;
using FluentNHibernate;
using FluentNHibernate.Mapping;

using LocalDatabase.ModelPOCO;

namespace LocalDatabase.Model
{
    public class ImageMap: ClassMap<Image>
    {
        public ImageMap()
        {
            this.Table("Images");

            this.Id(x => x.Id).GeneratedBy.Identity().Column("Id");
            // The Series reference is not lazy-loaded, so an Image read from a session carries its
            // Series object rather than a proxy that needs the session to stay open.
            this.References<Series>(x => x.SeriesId).Column("SeriesId").Not.LazyLoad();

            // Declares an index named __SOPInstUID on SOPInstanceUID, which schema generation from
            // these mappings creates.
            this.Map(x => x.SOPInstanceUID).Column("SOPInstanceUID").Index("__SOPInstUID");
            this.Map(x => x.kVP).Column("kVP");

            this.Map(x => x.TubeCurrentInmA).Column("TubeCurrentInmA");
            this.Map(x => x.TubeCurrentInuA).Column("TubeCurrentInuA");
            this.Map(x => x.TubeCurrent).Column("TubeCurrent");
            this.Map(x => x.Exposure).Column("Exposure");

            this.Map(x => x.ExposureInmAs).Column("ExposureInmAs");
            this.Map(x => x.ExposedArea).Column("ExposedArea");
            this.Map(x => x.ExposureTime).Column("ExposureTime");
            this.Map(x => x.ExposureTimeInms).Column("ExposureTimeInms");
            this.Map(x => x.CTDIVol).Column("CTDIVol");

            this.Map(x => x.ImageNr).Column("ImageNr");
            this.Map(x => x.DAP).Column("DAP");
            
            // BinaryBlob with length Int32.MaxValue keeps large JPEG byte arrays from being cut to
            // a default column size. Nullable allows rows with no thumbnail, and
            // Image.ImageThumbnail then yields null.
            this.Map(x => x.ImageJPeg).Column("ImageJpeg").CustomType("BinaryBlob").Length(Int32.MaxValue).Nullable();
            this.Map(x => x.OperatorsName).Column("OperatorsName");
            this.Map(x => x.ForwardStatus).Column("ForwardStatus");
            this.Map(x => x.ForwardToDiskStatus).Column("ForwardToDiskStatus");
            // DicomForwardStatus, Cols and Rows have no Column call, so their columns take the
            // property names.
            this.Map(x => x.DicomForwardStatus);
            this.Map(x => x.IsSelected).Column("IsSelected");
            this.Map(x => x.Cols);
            this.Map(x => x.Rows);
            

        }
    }
}
