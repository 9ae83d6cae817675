using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Reason_For_Call in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Reason_For_Call
	{
	
		#region Constructor
	
		/// <summary>
		/// A call-reason lookup row; Active is a byte flag, not a bool.
		/// </summary>
		public Ch_Tbl_Reason_For_Call(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int ReasonID { get; set; } 
		public virtual string ReasonName { get; set; } 
		public virtual short? IconIndex { get; set; } 
		public virtual byte? Active { get; set; } 
	
		#endregion
	}
}
