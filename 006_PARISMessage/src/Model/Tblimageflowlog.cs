/*
 * Holds one log entry for an image: its study, series and image UIDs, patient name, site,
 * direction, event time, and where and when it was forwarded.
 */
using System;

namespace PARISMessage.Model
{
	[Serializable]
	public class Tblimageflowlog
	{
		public virtual int ID { get; set; }
		public virtual string StudyUID { get; set; }
		public virtual string SeriesUID { get; set; }
		public virtual string ImageUID { get; set; }
		public virtual string PatientName { get; set; }
		public virtual string Site { get; set; }
		public virtual string Direction { get; set; }
		/// <summary>
		/// Both dates are nullable, so an entry can be stored without an event time or a forwarding
		/// time.
		/// </summary>
		public virtual DateTime? EventDate { get; set; }
		public virtual string ForwardedTo { get; set; }
		public virtual DateTime? ForwardedDate { get; set; }
		
		public Tblimageflowlog()
		{
		}
	}
}
