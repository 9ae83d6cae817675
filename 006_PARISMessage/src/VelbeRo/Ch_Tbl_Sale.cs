/*
 * Holds one sale as plain data. It keys a customer and a product and carries licence and trial
 * counts, payment fields, a version string and notes.
 */
using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Sale in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Sale
	{
	
		#region Constructor
	
		public Ch_Tbl_Sale(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int SaleID { get; set; } 
		public virtual int? FKCustomerID { get; set; } 
		public virtual int? FKProductID { get; set; } 
		public virtual DateTime? SaleDate { get; set; } 
		public virtual int? NumberOfLicences { get; set; } 
		public virtual int? NumberOfTrials { get; set; } 
		/// <summary>
		/// A nullable byte rather than bool, so callers must handle null, 0 and any other value.
		/// </summary>
		public virtual byte? IsPaid { get; set; } 
		public virtual DateTime? PaymentTerm { get; set; } 
		public virtual string ProductVersion { get; set; } 
		public virtual string Notes { get; set; } 
		public virtual string CusrtomerWSId { get; set; } 
	
		#endregion
	}
}
