/*
 * Holds one service event as plain data. It has event, remote-time and due dates, keys to
 * customer, product, version, users, status, event type and reason for call, and four text-entry
 * keys. A free-text assignee sits beside the assigned user key.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Service_Event in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Service_Event
	{
	
		#region Constructor
	
		public Ch_Tbl_Service_Event(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int ServiceEventID { get; set; } 
		public virtual DateTime? EventDate { get; set; } 
		public virtual DateTime? EventTimeRemote { get; set; } 
		public virtual string Notes { get; set; } 
		public virtual int? FKCustomerID { get; set; } 
		public virtual int? FKProductID { get; set; } 
		public virtual int? FKVersionID { get; set; } 
		public virtual int? FKEntreredByUserID { get; set; } 
		public virtual int? FKStatusID { get; set; } 
		public virtual short? Priority { get; set; } 
		/// <summary>
		/// Kept as text next to FKVersionID, so either can be set without the other.
		/// </summary>
		public virtual string VersionNumber { get; set; } 
		public virtual DateTime? DueDate { get; set; } 
		public virtual byte? IsScheduled { get; set; } 
		public virtual string AssignedToUserText { get; set; } 
		public virtual int? FKAssignedToUserID { get; set; } 
		public virtual int? FKEventTypeID { get; set; } 
		public virtual byte? QAStatus { get; set; } 
		/// <summary>
		/// Four separate nullable keys, one per slot, rather than a collection; an unused slot is
		/// null.
		/// </summary>
		public virtual int? FKTextEntryID1 { get; set; } 
		public virtual int? FKTextEntryID2 { get; set; } 
		public virtual int? FKTextEntryID3 { get; set; } 
		public virtual int? FKTextEntryID4 { get; set; } 
		public virtual byte? IsModNecessary { get; set; } 
		public virtual int? FKReasonForCallID { get; set; } 
	
		#endregion
	}
}
