/*
 * Serializable data class holding a fragment key and its text.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblSatzFrag {

public TblSatzFrag() {
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int FragID { get; set; }
public virtual string Fragment { get; set; }
}
}
