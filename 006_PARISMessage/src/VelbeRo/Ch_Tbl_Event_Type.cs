using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Event_Type in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Event_Type
	{
	
		#region Constructor
	
		/// <summary>
		/// A lookup row pairing an event type ID with its name.
		/// </summary>
		public Ch_Tbl_Event_Type(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int EventTypeID { get; set; } 
		public virtual string EventTypeName { get; set; } 
	
		#endregion
	}
}
