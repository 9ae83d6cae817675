namespace PARISMessage.Model
{
	#region AUTOMATICALLY GENERATED CODE! DO NOT EDIT BELOW BY HAND!

	using System;


	public class ViewStudy
	{

		public virtual Int32 PATID { get; set; }

		public virtual String PATID1 { get; set; }

		public virtual String PATNachname { get; set; }

		public virtual String PATVorname { get; set; }

		public virtual String PAT2Vorname { get; set; }

		public virtual DateTime? PATGebDatum { get; set; }

		public virtual String PATGeschlecht { get; set; }

		public virtual Int32? StudyID { get; set; }

		public virtual DateTime? StudyDate { get; set; }

		public virtual DateTime? StudyTime { get; set; }

		public virtual String StudyDescription { get; set; }

		public virtual String StudyUID { get; set; }

		public virtual String Bodypart { get; set; }

		public virtual String UeberweiserName { get; set; }

		public virtual String Modality { get; set; }

		public virtual String Accession { get; set; }

		public virtual String ArchivePath { get; set; }

		public virtual String ArchiveUNC { get; set; }

		public virtual String MirrorPath { get; set; }

		public virtual String MirrorUNC { get; set; }

		public virtual String StudyDirectory1 { get; set; }

		public virtual Int32? StudyNr { get; set; }

		public virtual String SOPClassUID { get; set; }

		public virtual String SOPInstanceUID { get; set; }

		public virtual Int32? FKeyStatusID { get; set; }

		public virtual Boolean? KeyStudy { get; set; }

		public virtual String StudyExamCode { get; set; }

		public virtual Boolean? SiteMirrored { get; set; }

		public virtual String SendAET { get; set; }

		public virtual String Department { get; set; }

		public virtual String StudyDirectory2 { get; set; }

		public ViewStudy() { }

	}
    public class ViewStudyMap : FluentNHibernate.Mapping.ClassMap<ViewStudy>
    {

        public ViewStudyMap()
        {
			this.SchemaAction.None();
			this.Table("VIEW_Studies");
			this.Map(x => x.PATID).Column("PATID").Not.Nullable().Precision(10);
			this.Map(x => x.PATID1).Column("PATID1").Not.Nullable().Length(80);
			this.Map(x => x.PATNachname).Column("PATNachname").Not.Nullable().Length(150);
			this.Map(x => x.PATVorname).Column("PATVorname").Length(150);
			this.Map(x => x.PAT2Vorname).Column("PAT2Vorname").Length(150);
			this.Map(x => x.PATGebDatum).Column("PATGebDatum");
			this.Map(x => x.PATGeschlecht).Column("PATGeschlecht").Length(10);
			this.Id(x => x.StudyID).Column("StudyID").GeneratedBy.Assigned();
			this.Map(x => x.StudyDate).Column("StudyDate");
			this.Map(x => x.StudyTime).Column("StudyTime");
			this.Map(x => x.StudyDescription).Column("StudyDescription").Length(255);
			this.Map(x => x.StudyUID).Column("StudyUID").Length(100);
			this.Map(x => x.Bodypart).Column("Bodypart").Length(255);
			this.Map(x => x.UeberweiserName).Column("UeberweiserName").Length(255);
			this.Map(x => x.Modality).Column("Modality").Length(255);
			this.Map(x => x.Accession).Column("Accession").Length(255);
			this.Map(x => x.ArchivePath).Column("ArchivePath").Length(200);
			this.Map(x => x.ArchiveUNC).Column("ArchiveUNC").Length(200);
			this.Map(x => x.MirrorPath).Column("MirrorPath").Length(200);
			this.Map(x => x.MirrorUNC).Column("MirrorUNC").Length(200);
			this.Map(x => x.StudyDirectory1).Column("StudyDirectory1").Length(50);
			this.Map(x => x.StudyNr).Column("StudyNr").Precision(10);
			this.Map(x => x.SOPClassUID).Column("SOPClassUID").Length(80);
			this.Map(x => x.SOPInstanceUID).Column("SOPInstanceUID").Length(80);
			this.Map(x => x.FKeyStatusID).Column("FKeyStatusID").Precision(10);
			this.Map(x => x.KeyStudy).Column("KeyStudy");
			this.Map(x => x.StudyExamCode).Column("StudyExamCode").Length(255);
			this.Map(x => x.SiteMirrored).Column("SiteMirrored");
			this.Map(x => x.SendAET).Column("SendAET").Length(100);
			this.Map(x => x.Department).Column("Department").Length(20);
			this.Map(x => x.StudyDirectory2).Column("StudyDirectory2").Length(20);
        }
    }


	#endregion
}
