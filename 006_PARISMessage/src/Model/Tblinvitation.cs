/*
 * Holds one invitation record: a patient key, an integer type and the date sent; every field but
 * InvitationID is nullable.
 */
using System;

namespace PARISMessage.Model
{
	[Serializable]
	public class Tblinvitation
	{
		public virtual int InvitationID { get; set; }
		public virtual int? FK_PatientID { get; set; }
		public virtual int? InvitationType { get; set; }
		public virtual DateTime? DateSent { get; set; }
		
		public Tblinvitation()
		{
		}
	}
}
