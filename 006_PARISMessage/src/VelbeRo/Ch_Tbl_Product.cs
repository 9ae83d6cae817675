using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Ch_Tbl_Product in the database.
    /// </summary>
   [Serializable]
	public class Ch_Tbl_Product
	{
	
		#region Constructor
	
		/// <summary>
		/// FK_ProductDescription is a non-nullable int, so a null in its column cannot be loaded.
		/// </summary>
		public Ch_Tbl_Product(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int ProductID { get; set; } 
		public virtual string ProductName { get; set; }
	    public virtual int FK_ProductDescription { get; set; }
	    #endregion
	}
}
