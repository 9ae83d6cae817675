/*
 * Serializable data class with virtual properties for one row's keys and status. The constructor
 * sets FKeyStatusID to 0 rather than null, so every new object starts with a status key.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblProcedures {

public TblProcedures() {
FKeyStatusID   = 0;
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int ProcID { get; set; }
public virtual int FKeyStudyID { get; set; }
public virtual int? FKeyICD9ID { get; set; }
public virtual string PATID1 { get; set; }
public virtual int? FKeyCPTID { get; set; }
public virtual int? FKeyAETID { get; set; }
public virtual int? FKeyStatusID { get; set; }
public virtual System.DateTime? StatusChangeDate { get; set; }
public virtual int? FKeyVisitationCodeID { get; set; }
}
}
