/*
 * Entity for tblBodyparts rows, with an assigned integer key, a name string and a Changed flag
 * that starts as true.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblBodyparts
	{
        public TblBodyparts() { this.Changed = true; }
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int BodypartID { get; set; }
		public virtual string Bodypart { get; set; }
		public virtual bool Changed { get; set; }
		
		#endregion
 	}
}
