/*
 * Plain entity for tblAccessions, with an assigned integer key, the accession text and a Changed
 * flag that starts as true.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblAccessions
	{
        public TblAccessions() { this.Changed = true; }
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int AccessionID { get; set; }
		public virtual string Accession { get; set; }
		public virtual bool Changed { get; set; }
		
		#endregion
 	}
}
