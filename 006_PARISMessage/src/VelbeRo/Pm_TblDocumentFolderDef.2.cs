namespace PARISMessage.VelbeRo
{
    using System;
    /// <summary>
    /// Default properties for project should be created in web.config and overridden in registry
    /// </summary>
    [Serializable]
    public class Pm_TblDocumentFolderDef
    {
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
        public virtual int? OrderInWorkflow { get; set; }
        
        /// <summary>
        /// The document folder is optional and should be marked automatically done when closing a project
        /// </summary>
        public virtual bool? Optional { get; set; }
    }
}
