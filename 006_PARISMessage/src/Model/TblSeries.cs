/*
 * Serializable data class for a series row that carries both raw keys (FKeyStudyID,
 * FKeyModalityID) and object references (Study, Modality). The constructor sets Changed to true
 * for every new object.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblSeries {

public TblSeries() {
Changed = true;
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int SeriesID { get; set; }
public virtual int FKeyStudyID { get; set; }
public virtual string SeriesUID { get; set; }
public virtual string SeriesCBA { get; set; }
public virtual int? SeriesNr { get; set; }
public virtual bool Changed { get; set; }

public virtual TblStudies Study { get; set; }

public virtual TblModalities Modality { get; set; }
public virtual int? FKeyModalityID { get; set; }

}
}
