/*
 * Holds one scheduler task as plain data. It has a time span, text fields, label and status codes,
 * a resource, links to a service call, lead, project and parent task, and a GUID string.
 * Ch_Tbl_TaskMap maps it with a caller-assigned TaskID.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Task in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Task
	{
	
		#region Constructor
	
		public Ch_Tbl_Task(){}
	
		#endregion
	
		#region Public Properties
	
		/// <summary>
		/// The mapping leaves this key to the caller, so it stays 0 until one is set.
		/// </summary>
		public virtual int TaskID { get; set; } 
		/// <summary>
		/// Stored as tinyint, so the flag is a byte rather than a bool.
		/// </summary>
		public virtual byte? AllDay { get; set; } 
		public virtual string Description { get; set; } 
		public virtual DateTime? TaskEnd { get; set; } 
		public virtual DateTime? TaskStart { get; set; } 
		public virtual short? Label { get; set; } 
		public virtual string Location { get; set; } 
		public virtual int? ResourceID { get; set; } 
		public virtual short? Status { get; set; } 
		public virtual string Subject { get; set; } 
		public virtual string Type { get; set; } 
		public virtual int? FKServiceCallID { get; set; } 
		public virtual string ReminderInfo { get; set; } 
		public virtual int? FKLeadID { get; set; } 
		public virtual bool? ShowOnScheduler { get; set; } 
		public virtual string TaskGUID { get; set; }

        /// <summary>
        /// Non-nullable unlike the other keys, so a new task reads 0 here until set.
        /// </summary>
        public virtual int FK_ProjectID { get; set; }
        public virtual int FK_ParentTaskID { get; set; }
	
		#endregion
	}
}
