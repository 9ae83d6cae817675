using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Pm_TblDocumentFolderDef in the database.
    /// </summary>
   [Serializable]
	public class Pm_TblDocumentFolderDef
	{
	
		#region Constructor
	
		/// <summary>
		/// A document folder definition; OrderInWorkflow, a byte, gives the folder's place in the
		/// workflow sequence.
		/// </summary>
		public Pm_TblDocumentFolderDef(){}
	
		#endregion
	
		#region Public Properties
	
		public virtual int DocumentFolderID { get; set; } 
		public virtual string FolderName { get; set; } 
		public virtual byte? OrderInWorkflow { get; set; } 
		public virtual bool? Optional { get; set; } 
	
		#endregion
	}
}
