/*
 * Holds one flattened row of VIEW_Images, with patient, study, series and image fields together in
 * one object, including archive and mirror locations, image size and DICOM SOP UIDs.
 */
using System;
namespace PARISMessage.Model
{
    public class ViewImage
	{
		/// <summary>
		/// PATID is a non-null int, while PATID1 is a non-null string of up to 80 characters, as
		/// ViewImageMap declares.
		/// </summary>
		public virtual int PATID { get; set; }
		public virtual string PATID1 { get; set; }
		public virtual string PATNachname { get; set; }
		public virtual string PATVorname { get; set; }
		public virtual string PAT2Vorname { get; set; }
		public virtual DateTime? PATGebDatum { get; set; }
		public virtual string PATGeschlecht { get; set; }
		/// <summary>
		/// Study, series and image fields are nullable; the map marks none of them Not.Nullable.
		/// </summary>
		public virtual int? StudyID { get; set; }
		public virtual DateTime? StudyDate { get; set; }
		public virtual DateTime? StudyTime { get; set; }
		public virtual string StudyDescription { get; set; }
		public virtual string StudyUID { get; set; }
		public virtual string Bodypart { get; set; }
		public virtual string UeberweiserName { get; set; }
		public virtual string Modality { get; set; }
		public virtual string Accession { get; set; }
		public virtual int? SeriesID { get; set; }
		public virtual string SeriesUID { get; set; }
		/// <summary>
		/// ImageID is the identifier ViewImageMap uses, so each loaded object stands for one image.
		/// </summary>
		public virtual int? ImageID { get; set; }
		public virtual string ImageFilename { get; set; }
		public virtual string ImageUID { get; set; }
		public virtual string ArchivePath { get; set; }
		public virtual string ArchiveUNC { get; set; }
		public virtual string MirrorPath { get; set; }
		public virtual string MirrorUNC { get; set; }
		public virtual string StudyDirectory1 { get; set; }
		public virtual int? ImageCols { get; set; }
		public virtual int? ImageRows { get; set; }
		public virtual int? ImageST { get; set; }
		public virtual int? ImageNr { get; set; }
		public virtual DateTime? ImageDate { get; set; }
		public virtual DateTime? ImageTime { get; set; }
		public virtual string XRayDose { get; set; }
		public virtual string ImageBodypart { get; set; }
		/// <summary>
		/// ImageLocation is a nullable float; the map gives its column precision 53.
		/// </summary>
		public virtual float? ImageLocation { get; set; }
		public virtual string SOPInstanceUID { get; set; }
		public virtual int? FKeyStatusID { get; set; }
		/// <summary>
		/// KeyStudy is a nullable bool, so it has three states: true, false or unset.
		/// </summary>
		public virtual bool? KeyStudy { get; set; }
		public virtual string SOPClassUID { get; set; }
		public virtual string StudyExamcode { get; set; }
		
		public ViewImage()
		{
		}
	}
}
