using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_User_Group in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_User_Group
	{
	
		#region Constructor
	
		/// <summary>
		/// A user group row; UserGroupType is a byte.
		/// </summary>
		public Ch_Tbl_User_Group(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int UserGroupID { get; set; } 
		public virtual string UserGroupName { get; set; } 
		public virtual byte? UserGroupType { get; set; } 
	
		#endregion
	}
}
