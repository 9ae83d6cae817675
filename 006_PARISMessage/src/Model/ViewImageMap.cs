/*
 * Maps ViewImage onto VIEW_Images without letting schema tools touch it. ImageID is the
 * identifier, so within one session NHibernate returns the same object for every row that shares
 * an ImageID. No LazyLoad call is made here, unlike the table maps, so the class-level lazy
 * setting is left at the Fluent NHibernate default.
 */
using System;
using FluentNHibernate.Mapping;
namespace PARISMessage.Model
{
    public class ViewImageMap : ClassMap<ViewImage>
	{
		public ViewImageMap()
		{
			// Stops schema export and update from creating or altering VIEW_Images.
			SchemaAction.None();
			Table("VIEW_Images");
			// PATID, PATID1 and PATNachname are the only columns marked Not.Nullable; every other
			// column may be null.
			Map(x => x.PATID).Column("PATID").Not.Nullable().Precision(10);
			Map(x => x.PATID1).Column("PATID1").Not.Nullable().Length(80);
			Map(x => x.PATNachname).Column("PATNachname").Not.Nullable().Length(150);
			Map(x => x.PATVorname).Column("PATVorname").Length(150);
			Map(x => x.PAT2Vorname).Column("PAT2Vorname").Length(150);
			Map(x => x.PATGebDatum).Column("PATGebDatum");
			Map(x => x.PATGeschlecht).Column("PATGeschlecht").Length(10);
			Map(x => x.StudyID).Column("StudyID").Precision(10);
			Map(x => x.StudyDate).Column("StudyDate");
			// Time columns map like date columns, as full DateTime values.
			Map(x => x.StudyTime).Column("StudyTime");
			Map(x => x.StudyDescription).Column("StudyDescription").Length(255);
			Map(x => x.StudyUID).Column("StudyUID").Length(100);
			Map(x => x.Bodypart).Column("Bodypart").Length(255);
			Map(x => x.UeberweiserName).Column("UeberweiserName").Length(255);
			Map(x => x.Modality).Column("Modality").Length(255);
			Map(x => x.Accession).Column("Accession").Length(255);
			Map(x => x.SeriesID).Column("SeriesID").Precision(10);
			Map(x => x.SeriesUID).Column("SeriesUID").Length(100);
			// Fluent NHibernate treats ImageID as the key wherever the call appears; it is
			// Assigned, so its value always comes from the view.
			Id(x => x.ImageID).Column("ImageID").GeneratedBy.Assigned();
			Map(x => x.ImageFilename).Column("ImageFilename").Length(100);
			Map(x => x.ImageUID).Column("ImageUID").Length(100);
			// Archive and mirror locations each come as a path and a UNC string, each up to 200
			// characters.
			Map(x => x.ArchivePath).Column("ArchivePath").Length(200);
			Map(x => x.ArchiveUNC).Column("ArchiveUNC").Length(200);
			Map(x => x.MirrorPath).Column("MirrorPath").Length(200);
			Map(x => x.MirrorUNC).Column("MirrorUNC").Length(200);
			Map(x => x.StudyDirectory1).Column("StudyDirectory1").Length(50);
			Map(x => x.ImageCols).Column("ImageCols").Precision(10);
			Map(x => x.ImageRows).Column("ImageRows").Precision(10);
			Map(x => x.ImageST).Column("ImageST").Precision(10);
			Map(x => x.ImageNr).Column("ImageNr").Precision(10);
			Map(x => x.ImageDate).Column("ImageDate");
			Map(x => x.ImageTime).Column("ImageTime");
			// XRayDose is text of up to 10 characters, not a number.
			Map(x => x.XRayDose).Column("XRayDose").Length(10);
			Map(x => x.ImageBodypart).Column("ImageBodypart").Length(100);
			// Precision 53 describes a double-precision float column in the view.
			Map(x => x.ImageLocation).Column("ImageLocation").Precision(53);
			Map(x => x.SOPInstanceUID).Column("SOPInstanceUID").Length(80);
			Map(x => x.FKeyStatusID).Column("FKeyStatusID").Precision(10);
			Map(x => x.KeyStudy).Column("KeyStudy");
			Map(x => x.SOPClassUID).Column("SOPClassUID").Length(80);
			Map(x => x.StudyExamcode).Column("StudyExamcode").Length(255);
		}
	}
}
