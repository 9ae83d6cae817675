/*
 * Links one keyword to one image by their IDs, one row per link, with its own surrogate Id.
 */
using System;

namespace PARISMessage.Model
{
	[Serializable]
	public class Tbllinkkeywordimage
	{
		public virtual int Id { get; set; }
		public virtual int FKey_KeywordID { get; set; }
		public virtual int FKey_ImageID { get; set; }
		
		public Tbllinkkeywordimage()
		{
		}
	}
}
