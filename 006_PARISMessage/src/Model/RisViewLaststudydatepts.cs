using System;
using System.Collections.Generic;

namespace PARISMessage.Model {
    /// <summary>
    /// There are no comments for RisViewLaststudydatepts in the schema.
    /// </summary>
    
	[Serializable]
	public class RisViewLaststudydatepts
    {

     /// <summary>
		/// There are no comments for PATID in the schema.
		/// </summary>
         public virtual int PATID { get; set; }

     /// <summary>
		/// There are no comments for PATID1 in the schema.
		/// </summary>
         public virtual string PATID1 { get; set; }

     /// <summary>
		/// There are no comments for PATID1Trans in the schema.
		/// </summary>
         public virtual string PATID1Trans { get; set; }

     /// <summary>
		/// There are no comments for PATID2 in the schema.
		/// </summary>
         public virtual string PATID2 { get; set; }

     /// <summary>
		/// There are no comments for PATID2Trans in the schema.
		/// </summary>
         public virtual string PATID2Trans { get; set; }

     /// <summary>
		/// There are no comments for PATNachname in the schema.
		/// </summary>
         public virtual string PATNachname { get; set; }

     /// <summary>
		/// There are no comments for PATNachnameTrans in the schema.
		/// </summary>
         public virtual string PATNachnameTrans { get; set; }

     /// <summary>
		/// There are no comments for PATVorname in the schema.
		/// </summary>
         public virtual string PATVorname { get; set; }

     /// <summary>
		/// There are no comments for PATVornameTrans in the schema.
		/// </summary>
         public virtual string PATVornameTrans { get; set; }

     /// <summary>
		/// There are no comments for PAT2Vorname in the schema.
		/// </summary>
         public virtual string PAT2Vorname { get; set; }

     /// <summary>
		/// There are no comments for PAT2VornameTrans in the schema.
		/// </summary>
         public virtual string PAT2VornameTrans { get; set; }

     /// <summary>
		/// There are no comments for PATGebName in the schema.
		/// </summary>
         public virtual string PATGebName { get; set; }

     /// <summary>
		/// There are no comments for PATGebNameTrans in the schema.
		/// </summary>
         public virtual string PATGebNameTrans { get; set; }

     /// <summary>
		/// There are no comments for PATGebDatum in the schema.
		/// </summary>
         public virtual DateTime? PATGebDatum { get; set; }

     /// <summary>
		/// There are no comments for PATGebDatumTrans in the schema.
		/// </summary>
         public virtual string PATGebDatumTrans { get; set; }

     /// <summary>
		/// There are no comments for PATGeschlecht in the schema.
		/// </summary>
         public virtual string PATGeschlecht { get; set; }

     /// <summary>
		/// There are no comments for PATGeschlechtTrans in the schema.
		/// </summary>
         public virtual string PATGeschlechtTrans { get; set; }

     /// <summary>
		/// There are no comments for PATGroesse in the schema.
		/// </summary>
         public virtual int? PATGroesse { get; set; }

     /// <summary>
		/// There are no comments for PATGewicht in the schema.
		/// </summary>
         public virtual float? PATGewicht { get; set; }

     /// <summary>
		/// There are no comments for PATStrasse in the schema.
		/// </summary>
         public virtual string PATStrasse { get; set; }

     /// <summary>
		/// There are no comments for PATZusatz in the schema.
		/// </summary>
         public virtual string PATZusatz { get; set; }

     /// <summary>
		/// There are no comments for PATPLZ in the schema.
		/// </summary>
         public virtual string PATPLZ { get; set; }

     /// <summary>
		/// There are no comments for PATWohnort in the schema.
		/// </summary>
         public virtual string PATWohnort { get; set; }

     /// <summary>
		/// There are no comments for PATSonstiges1 in the schema.
		/// </summary>
         public virtual string PATSonstiges1 { get; set; }

     /// <summary>
		/// There are no comments for PATSonstiges2 in the schema.
		/// </summary>
         public virtual string PATSonstiges2 { get; set; }

     /// <summary>
		/// There are no comments for PATDSStatus in the schema.
		/// </summary>
         public virtual bool? PATDSStatus { get; set; }

     /// <summary>
		/// There are no comments for PATStatus in the schema.
		/// </summary>
         public virtual string PATStatus { get; set; }

     /// <summary>
		/// There are no comments for PATNeu in the schema.
		/// </summary>
         public virtual bool? PATNeu { get; set; }

     /// <summary>
		/// There are no comments for PATSozVersNr in the schema.
		/// </summary>
         public virtual string PATSozVersNr { get; set; }

     /// <summary>
		/// There are no comments for PATRasse in the schema.
		/// </summary>
         public virtual int? PATRasse { get; set; }

     /// <summary>
		/// There are no comments for FKeyKVID in the schema.
		/// </summary>
         public virtual string FKeyKVID { get; set; }

     /// <summary>
		/// There are no comments for FKeyAufenthaltsortID in the schema.
		/// </summary>
         public virtual int? FKeyAufenthaltsortID { get; set; }

     /// <summary>
		/// There are no comments for PATNationalitaet in the schema.
		/// </summary>
         public virtual string PATNationalitaet { get; set; }

     /// <summary>
		/// There are no comments for TeachingCase in the schema.
		/// </summary>
         public virtual int? TeachingCase { get; set; }

     /// <summary>
		/// There are no comments for FKeyPATID in the schema.
		/// </summary>
         public virtual int? FKeyPATID { get; set; }

     /// <summary>
		/// There are no comments for Changed in the schema.
		/// </summary>
         public virtual bool Changed { get; set; }

     /// <summary>
		/// There are no comments for KKasse in the schema.
		/// </summary>
         public virtual bool? KKasse { get; set; }

     /// <summary>
		/// There are no comments for PATArbeitgeber in the schema.
		/// </summary>
         public virtual string PATArbeitgeber { get; set; }

     /// <summary>
		/// There are no comments for VKDatum in the schema.
		/// </summary>
         public virtual string VKDatum { get; set; }

     /// <summary>
		/// There are no comments for Datum in the schema.
		/// </summary>
         public virtual DateTime? Datum { get; set; }

     /// <summary>
		/// There are no comments for FKeyAllID in the schema.
		/// </summary>
         public virtual int? FKeyAllID { get; set; }

     /// <summary>
		/// There are no comments for FKeyRiskID in the schema.
		/// </summary>
         public virtual int? FKeyRiskID { get; set; }

     /// <summary>
		/// There are no comments for FKeyMedID in the schema.
		/// </summary>
         public virtual int? FKeyMedID { get; set; }

     /// <summary>
		/// There are no comments for Kasse in the schema.
		/// </summary>
         public virtual string Kasse { get; set; }

     /// <summary>
		/// There are no comments for PATStatusZusatz in the schema.
		/// </summary>
         public virtual string PATStatusZusatz { get; set; }

     /// <summary>
		/// There are no comments for KartenNr in the schema.
		/// </summary>
         public virtual string KartenNr { get; set; }

     /// <summary>
		/// There are no comments for Email in the schema.
		/// </summary>
         public virtual string Email { get; set; }

     /// <summary>
		/// There are no comments for ZipCode in the schema.
		/// </summary>
         public virtual string ZipCode { get; set; }

     /// <summary>
		/// There are no comments for Deleted in the schema.
		/// </summary>
         public virtual int? Deleted { get; set; }

     /// <summary>
		/// There are no comments for Phone in the schema.
		/// </summary>
         public virtual string Phone { get; set; }

     /// <summary>
		/// There are no comments for PATAddress in the schema.
		/// </summary>
         public virtual string PATAddress { get; set; }

     /// <summary>
		/// There are no comments for LastStudyDate in the schema.
		/// </summary>
         public virtual DateTime? LastStudyDate { get; set; }

     /// <summary>
		/// There are no comments for Invitations in the schema.
		/// </summary>
         public virtual ISet<Tblinvitation> Invitations { get; set; }
        
     /// <summary>
		/// There are no comments for ScheduledFor in the schema.
		/// </summary>
         public virtual ISet<TblTermine> ScheduledFor { get; set; }
        
     /// <summary>
		/// There are no comments for FKeyUeberweiserID in the schema.
		/// </summary>
         public virtual int? FKeyUeberweiserID { get; set; }

     /// <summary>
		/// There are no comments for FKeyPayerID in the schema.
		/// </summary>
         public virtual int? FKeyPayerID { get; set; }

     /// <summary>
		/// There are no comments for PolicyGroup in the schema.
		/// </summary>
         public virtual string PolicyGroup { get; set; }

     /// <summary>
		/// There are no comments for PolicyNumber in the schema.
		/// </summary>
         public virtual string PolicyNumber { get; set; }
    }
}
