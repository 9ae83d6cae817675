/*
 * Serializable record for one project row, mapped by Pm_TblProjectMap; its members are virtual so
 * NHibernate's lazy-loading proxies can override them.
 */
namespace PARISMessage.VelbeRo
{
    using System;

    [Serializable]
    public class Pm_TblProject
    {
        public virtual int ProjectID { get; set; }

        public virtual string ProjectName { get; set; }

        /// <summary>
        /// Only ProjectID is non-nullable, so every other column may come back as null.
        /// </summary>
        public virtual DateTime? CreationDate { get; set; }

        public virtual int? FK_CreatedByUserID { get; set; }

        public virtual int? FK_CustomerID { get; set; }

        public virtual DateTime? ClosedDate { get; set; }

        public virtual bool? Closed { get; set; }

        public virtual int? FK_ProjectManager_UserID { get; set; }

        public virtual int? FK_NoteTextEntryID { get; set; }
    }
}
