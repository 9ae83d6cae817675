/*
 * Entity for tblBag rows, with an assigned BoxID, a string asset reference and a name; its flag is
 * named Change, not Changed, and starts as true.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblBag
	{
        public TblBag() { this.Change = true; }
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int BoxID { get; set; }
		public virtual string FKeyAssetID1 { get; set; }
		public virtual string BoxName { get; set; }
		public virtual bool Change { get; set; }
		
		#endregion
 	}
}
