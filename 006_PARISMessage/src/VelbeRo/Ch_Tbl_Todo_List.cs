/*
 * Holds one to-do item as plain data. It has dates, planned and worked minutes, priority, keys to
 * a service event, user, customer, type and parent item, and a Documents set. Ch_Tbl_Todo_ListMap
 * fills Documents when the item is loaded.
 */
using System;
using System.Collections.Generic;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Todo_List in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Todo_List
	{
	
		#region Constructor
	
		/// <summary>
		/// Leaves Documents null, so a newly built item has no set until one is assigned.
		/// </summary>
		public Ch_Tbl_Todo_List(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int ToDoListID { get; set; } 
		public virtual string Description { get; set; } 
		public virtual int? FK_ServiceEventID { get; set; } 
		public virtual byte? Closed { get; set; } 
		public virtual DateTime? TaskDueDate { get; set; } 
		public virtual DateTime? TaskStartDate { get; set; } 
		/// <summary>
		/// Minutes are nullable decimals, so fractional minutes and unknown values are both
		/// possible.
		/// </summary>
		public virtual decimal? MinutesWorked { get; set; } 
		public virtual decimal? MinutesPlanned { get; set; } 
		public virtual int? Priority { get; set; } 
		public virtual int? FK_UserID { get; set; } 
		/// <summary>
		/// A nullable key to another item of this type; null means the item has no parent.
		/// </summary>
		public virtual int? FK_ParentToDoListID { get; set; } 
		public virtual ISet<Alm_Tbl_Text_Entry> Documents { get; set; }    
		public virtual int? FK_CustomerID { get; set; } 
		public virtual int? FK_ToDoListTypeID { get; set; } 
	
		#endregion
	}
}
