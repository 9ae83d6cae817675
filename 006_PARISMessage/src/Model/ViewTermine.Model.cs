namespace PARISMessage.Model
{
	#region AUTOMATICALLY GENERATED CODE! DO NOT EDIT BELOW BY HAND!

	using System;


	public class ViewTermine
	{

		public virtual Int32? PATID { get; set; }

		public virtual String PATID1 { get; set; }

		public virtual String PATID2 { get; set; }

		public virtual String PATNachname { get; set; }

		public virtual String PATVorname { get; set; }

		public virtual String PAT2Vorname { get; set; }

		public virtual DateTime? PATGebDatum { get; set; }

		public virtual String PATGeschlecht { get; set; }

		public virtual String PATAddress { get; set; }

		public virtual Int32? AETID { get; set; }

		public virtual String AET { get; set; }

		public virtual String CallingAET { get; set; }

		public virtual String CallingHostName { get; set; }

		public virtual String ModalityName { get; set; }

		public virtual String ModalityType { get; set; }

		public virtual String Modality { get; set; }

		public virtual Int32 TerminID { get; set; }

		public virtual DateTime TerminDatum { get; set; }

		public virtual DateTime TerminZeit { get; set; }

		public virtual String TerminBodypart { get; set; }

		public virtual String TerminSonstiges { get; set; }

		public virtual String TerminUeberweiser { get; set; }

		public virtual String ReferringPhysicianID { get; set; }

		public virtual String TerminUeberweiserTelefon { get; set; }

		public virtual Int32? TerminDauer { get; set; }

		public virtual String TerminStatus { get; set; }

		public virtual Boolean TerminNotfall { get; set; }

		public virtual String TerminExamCode { get; set; }

		public virtual String StudyDescription { get; set; }

		public virtual String StudyInstanceUID { get; set; }

		public virtual String AccessionNumber { get; set; }

		public virtual String AdmissionID { get; set; }

		public virtual String CurrentPatientLocation { get; set; }

		public virtual String RequestingPhysician { get; set; }

		public virtual String RequestingService { get; set; }

		public virtual String RequestedProcedureID { get; set; }

		public virtual String RequestedProcedureDescription { get; set; }

		public virtual String ScheduledProcedureStepID { get; set; }

		public virtual String ScheduledProcedureStepDescription { get; set; }

		public virtual String ScheduledPerformingPhysicianName { get; set; }

		public virtual String RPCS_CodeValue { get; set; }

		public virtual String RPCS_CodingSchemeDesignator { get; set; }

		public virtual String RPCS_CodeMeaning { get; set; }

		public virtual String SPCS_CodeValue { get; set; }

		public virtual String SPCS_CodingSchemeDesignator { get; set; }

		public virtual String SPCS_CodeMeaning { get; set; }

		public virtual Boolean? WLSendOnce { get; set; }

		public ViewTermine() { }

	}
    public class ViewTermineMap : FluentNHibernate.Mapping.ClassMap<ViewTermine>
    {

        public ViewTermineMap()
        {
			this.SchemaAction.None();
			this.Table("VIEW_Termine");
			this.Map(x => x.PATID).Column("PATID").Precision(10);
			this.Map(x => x.PATID1).Column("PATID1").Length(80);
			this.Map(x => x.PATID2).Column("PATID2").Length(255);
			this.Map(x => x.PATNachname).Column("PATNachname").Length(150);
			this.Map(x => x.PATVorname).Column("PATVorname").Length(150);
			this.Map(x => x.PAT2Vorname).Column("PAT2Vorname").Length(150);
			this.Map(x => x.PATGebDatum).Column("PATGebDatum");
			this.Map(x => x.PATGeschlecht).Column("PATGeschlecht").Length(10);
			this.Map(x => x.PATAddress).Column("PATAddress").Length(255);
			this.Map(x => x.AETID).Column("AETID").Precision(10);
			this.Map(x => x.AET).Column("AET").Length(50);
			this.Map(x => x.CallingAET).Column("CallingAET").Length(50);
			this.Map(x => x.CallingHostName).Column("CallingHostName").Length(50);
			this.Map(x => x.ModalityName).Column("ModalityName").Length(50);
			this.Map(x => x.ModalityType).Column("ModalityType").Length(25);
			this.Map(x => x.Modality).Column("Modality").Length(10);
			this.Id(x => x.TerminID).Column("TerminID").GeneratedBy.Assigned();
			this.Map(x => x.TerminDatum).Column("TerminDatum").Not.Nullable();
			this.Map(x => x.TerminZeit).Column("TerminZeit").Not.Nullable();
			this.Map(x => x.TerminBodypart).Column("TerminBodypart").Length(50);
			this.Map(x => x.TerminSonstiges).Column("TerminSonstiges").Length(255);
			this.Map(x => x.TerminUeberweiser).Column("TerminUeberweiser").Length(255);
			this.Map(x => x.ReferringPhysicianID).Column("ReferringPhysicianID").Length(255);
			this.Map(x => x.TerminUeberweiserTelefon).Column("TerminUeberweiserTelefon").Length(30);
			this.Map(x => x.TerminDauer).Column("TerminDauer").Precision(10);
			this.Map(x => x.TerminStatus).Column("TerminStatus").Length(255);
			this.Map(x => x.TerminNotfall).Column("TerminNotfall").Not.Nullable();
			this.Map(x => x.TerminExamCode).Column("TerminExamCode").Length(255);
			this.Map(x => x.StudyDescription).Column("StudyDescription").Length(100);
			this.Map(x => x.StudyInstanceUID).Column("StudyInstanceUID").Length(255);
			this.Map(x => x.AccessionNumber).Column("AccessionNumber").Length(255);
			this.Map(x => x.AdmissionID).Column("AdmissionID").Length(255);
			this.Map(x => x.CurrentPatientLocation).Column("CurrentPatientLocation").Length(255);
			this.Map(x => x.RequestingPhysician).Column("RequestingPhysician").Length(255);
			this.Map(x => x.RequestingService).Column("RequestingService").Length(255);
			this.Map(x => x.RequestedProcedureID).Column("RequestedProcedureID").Length(255);
			this.Map(x => x.RequestedProcedureDescription).Column("RequestedProcedureDescription").Length(255);
			this.Map(x => x.ScheduledProcedureStepID).Column("ScheduledProcedureStepID").Length(255);
			this.Map(x => x.ScheduledProcedureStepDescription).Column("ScheduledProcedureStepDescription").Length(255);
			this.Map(x => x.ScheduledPerformingPhysicianName).Column("ScheduledPerformingPhysicianName").Length(255);
			this.Map(x => x.RPCS_CodeValue).Column("RPCS_CodeValue").Length(50);
			this.Map(x => x.RPCS_CodingSchemeDesignator).Column("RPCS_CodingSchemeDesignator").Length(50);
			this.Map(x => x.RPCS_CodeMeaning).Column("RPCS_CodeMeaning").Length(50);
			this.Map(x => x.SPCS_CodeValue).Column("SPCS_CodeValue").Length(50);
			this.Map(x => x.SPCS_CodingSchemeDesignator).Column("SPCS_CodingSchemeDesignator").Length(50);
			this.Map(x => x.SPCS_CodeMeaning).Column("SPCS_CodeMeaning").Length(50);
			this.Map(x => x.WLSendOnce).Column("WLSendOnce");
        }
    }


	#endregion
}
