using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Version in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Version
	{
	
		#region Constructor
	
		/// <summary>
		/// A product version row; the version number is free text, not a parsed number.
		/// </summary>
		public Ch_Tbl_Version(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int VersionID { get; set; } 
		public virtual string VersionNumber { get; set; } 
		public virtual int? FKProductID { get; set; } 
	
		#endregion
	}
}
