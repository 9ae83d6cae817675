using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Status in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Status
	{
	
		#region Constructor
	
		/// <summary>
		/// A general status lookup row with an optional icon ID.
		/// </summary>
		public Ch_Tbl_Status(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int StatusID { get; set; } 
		public virtual string StatusName { get; set; } 
		public virtual short? IconID { get; set; } 
	
		#endregion
	}
}
