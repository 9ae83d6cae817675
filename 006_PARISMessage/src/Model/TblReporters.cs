/*
 * Serializable data class for a reporter rule. It holds a required first reporter key and two
 * optional ones, a required begin date with an optional end date, body part, description, modality
 * and an integer priority.
 */
using System;

namespace PARISMessage.Model {
[Serializable]
public class TblReporters {

public TblReporters() {
}
/// <summary>
///  Primary Key
/// </summary>
public virtual int ReporterRuleID { get; set; }
public virtual int FKeyReporter1ID { get; set; }
public virtual int? FKeyReporter2ID { get; set; }
public virtual int? FKeyReporter3ID { get; set; }
public virtual System.DateTime RuleBeginDate { get; set; }
public virtual System.DateTime? RuleEndDate { get; set; }
public virtual string Bodypart { get; set; }
public virtual string Description { get; set; }
public virtual string Modality { get; set; }
public virtual int Priority { get; set; }
}
}
