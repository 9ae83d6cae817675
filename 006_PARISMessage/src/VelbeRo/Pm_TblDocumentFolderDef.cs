using System;

namespace PARISMessage.VelbeRo
{
    /// <summary>
    /// The entity representation for the Pm_TblDocumentFolderDef in the database.
    /// Default properties for project should be created in web.config and overridden in registry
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
	
		/// <summary>
		/// Assigned by the database identity column on insert, so a new instance keeps 0 here until
		/// the session saves it.
		/// </summary>
		public virtual int DocumentFolderID { get; set; } 
		/// <summary>
		/// Name for the folder
		/// </summary>
		public virtual string FolderName { get; set; } 
		/// <summary>
		/// Order in which the folders should appear if the project is using "workflow"
		/// </summary>
		public virtual byte? OrderInWorkflow { get; set; } 
		/// <summary>
		/// The document folder is optional and should be marked automatically done when closing a project
		/// </summary>
		public virtual bool? Optional { get; set; } 
	
		#endregion
	}
}
