/*
 * Holds one keyword and its ID; Tbllinkkeywordimage links keywords to images.
 */
using System;

namespace PARISMessage.Model
{
	[Serializable]
	public class Tblkeyword
	{
		public virtual int KeywordID { get; set; }
		public virtual string Keyword { get; set; }
		
		public Tblkeyword()
		{
		}
	}
}
