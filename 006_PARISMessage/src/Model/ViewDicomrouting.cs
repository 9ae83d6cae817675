/*
 * Holds one row of the DICOM routing view: routing and calling AETs, a routing type and value, a
 * begin date with an optional end date, a priority, a table name and field name, and two foreign
 * keys.
 */
using System;

namespace PARISMessage.Model
{
    public class ViewDicomrouting
	{
		public virtual int RoutingID { get; set; }
		public virtual string RoutingAET { get; set; }
		public virtual string CallingAET { get; set; }
		public virtual string RoutingType { get; set; }
		public virtual string RoutingValue { get; set; }
		public virtual DateTime RoutingBegin { get; set; }
		public virtual DateTime? RoutingEnd { get; set; }
		public virtual int RoutingPriority { get; set; }
		public virtual string Tabellenname { get; set; }
		public virtual string Tabellenfeld { get; set; }
		public virtual int FKeyRoutingTypeID { get; set; }
		public virtual int FKeyCallingAETID { get; set; }
		
		public ViewDicomrouting()
		{
		}
	}
}
