/*
 * Maps Pm_TblProjectDocumentFolder onto PM_TBL_PROJECT_DOCUMENT_FOLDER with lazy proxy loading,
 * one same-named column per property; FK_ProjectID and FK_OwnerUserID are plain ints here, not
 * associations to other entities.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;

    public class Pm_TblProjectDocumentFolderMap : ClassMap<Pm_TblProjectDocumentFolder>
    {
        public Pm_TblProjectDocumentFolderMap()
        {
            Table("PM_TBL_PROJECT_DOCUMENT_FOLDER");
            LazyLoad();
            // Identity generation means NHibernate must insert the row to learn its id.
            Id(x => x.DocumentFolderID).GeneratedBy.Identity().Column("DocumentFolderID");
            Map(x => x.DocumentFolderName).Column("DocumentFolderName");
            Map(x => x.FK_ProjectID).Column("FK_ProjectID");
            Map(x => x.OrderInWorkflow).Column("OrderInWorkflow");
            Map(x => x.CreationDate).Column("CreationDate");
            Map(x => x.ClosedDate).Column("ClosedDate");
            Map(x => x.FK_OwnerUserID).Column("FK_OwnerUserID");
            Map(x => x.Optional).Column("Optional");
        }
    }
}
