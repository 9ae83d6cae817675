/*
 * Serializable data class for routing types. The constructor sets Changed to true, so every new
 * object starts marked as changed.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblRoutingTypes {

public TblRoutingTypes() {
Changed = true;
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int RoutingTypeID { get; set; }
public virtual string RoutingType { get; set; }
public virtual string Tabellenname { get; set; }
public virtual string Tabellenfeld { get; set; }
public virtual bool Changed { get; set; }
}
}
