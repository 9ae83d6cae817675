/*
 * Holds one sales lead as plain data. It has optional dates, keys to customer, user, status and
 * product, amounts, and a reminder. The key FKCustomerID sits beside a Customer reference.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Lead in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Lead
	{
	
		#region Constructor
	
		public Ch_Tbl_Lead(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int LeadID { get; set; } 
		public virtual DateTime? OpenDate { get; set; } 
		public virtual int? FKCustomerID { get; set; } 
		public virtual int? FKCreatedByUserID { get; set; } 
		public virtual int? FKLeadStatusID { get; set; } 
		public virtual DateTime? ClosedDate { get; set; } 
		public virtual int? FKProductID { get; set; } 
		public virtual byte? Closed { get; set; } 
		public virtual byte? Locking { get; set; } 
		public virtual string Note { get; set; } 
		/// <summary>
		/// These four amounts are non-nullable decimals, so a new instance starts at 0 rather than
		/// null, unlike the dates and keys.
		/// </summary>
		public virtual decimal ExpectedTurnover { get; set; } 
		public virtual decimal ExpectedProfit { get; set; } 
		public virtual decimal Revenue { get; set; } 
		public virtual decimal Contribution { get; set; } 
		public virtual bool? Reminder { get; set; } 
		public virtual DateTime? RemindAt { get; set; }
	    /// <summary>
	    /// Stands next to FKCustomerID; the two are separate properties and nothing here keeps them
	    /// in step.
	    /// </summary>
	    public virtual Ch_Tbl_Customer Customer { get; set; }
	    #endregion
	}
}
