/*
 * Serializable data class holding a risk key and its name.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblRisk {

public TblRisk() {
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int RiskID { get; set; }
public virtual string RisikoName { get; set; }
}
}
