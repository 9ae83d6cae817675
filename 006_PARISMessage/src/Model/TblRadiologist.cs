/*
 * Serializable data class with virtual properties for a radiologist's name, contact and address
 * fields plus two nullable user keys; TblRadiologistMap maps them onto tblRadiologist.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblRadiologist {

public TblRadiologist() {
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int RadID { get; set; }
public virtual string Radiologist { get; set; }
public virtual string RadPhone { get; set; }
public virtual string RadFax { get; set; }
public virtual string RadEmail { get; set; }
public virtual string RadStreet { get; set; }
public virtual string RadCity { get; set; }
public virtual string RadZip { get; set; }
public virtual int? FKeyUserID { get; set; }
public virtual int? FKeyUserIDOLD { get; set; }
}
}
