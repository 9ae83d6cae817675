/*
 * Holds one lead status as plain data: a name, an active flag, an icon, a sort position and a
 * funnel flag.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Lead_Status in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Lead_Status
	{
	
		#region Constructor
	
		public Ch_Tbl_Lead_Status(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int LeadStatusID { get; set; } 
		public virtual string StatusName { get; set; } 
		public virtual byte? Active { get; set; } 
		public virtual byte? IconID { get; set; } 
		/// <summary>
		/// Nullable, so unsorted statuses stay distinguishable from position 0.
		/// </summary>
		public virtual byte? OrderInCombo { get; set; }
        public virtual bool? ShowInFunell { get; set; } 
	
		#endregion
	}
}
