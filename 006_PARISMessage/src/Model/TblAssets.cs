/*
 * Entity for tblAssets rows, with an integer key, a separate string AssetID1, type and location
 * strings, and an Issue flag that may be null.
 */
using System;
using PARISMessage.Model;
namespace PARISMessage.Model
{
    [Serializable]
 	public class TblAssets
	{
        public TblAssets() {}
		
		#region Properties
		
		/// <summary>
        /// Primary Key
        /// </summary>
		public virtual int AssetID { get; set; }
		public virtual string AssetID1 { get; set; }
		public virtual string AssetType { get; set; }
		public virtual string Location { get; set; }
		public virtual string CurLocation { get; set; }
		public virtual Nullable<bool> Issue { get; set; }
		
		#endregion
 	}
}
