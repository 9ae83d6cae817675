namespace PARISMessage.VelbeRo
{
    using System;
    [Serializable]
    public class Pm_TblProjectDocumentFolder
    {
        public virtual int DocumentFolderID { get; set; }
        public virtual string DocumentFolderName { get; set; }
        public virtual int? FK_ProjectID { get; set; }
        /// <summary>
        /// A byte, as on Pm_TblDocumentFolderDef, so a copied workflow order must
        /// fit 0 to 255.
        /// </summary>
        public virtual byte? OrderInWorkflow { get; set; }
        public virtual DateTime? CreationDate { get; set; }
        public virtual DateTime? ClosedDate { get; set; }
        public virtual int? FK_OwnerUserID { get; set; }

        /// <summary>
        /// The document folder is optional and should be marked automatically done when closing a project
        /// </summary>
        public virtual bool? Optional { get; set; }
    }
}
