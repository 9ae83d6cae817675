/*
 * Maps Pm_TblDocumentFolderDef onto PM_TBL_DOCUMENT_FOLDER_DEF with Fluent NHibernate, each
 * property to a same-named column, and loads instances lazily through proxies.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;

    public class Pm_TblDocumentFolderDefMap : ClassMap<Pm_TblDocumentFolderDef>
    {
        public Pm_TblDocumentFolderDefMap()
        {
            Table("PM_TBL_DOCUMENT_FOLDER_DEF");
            LazyLoad();
            // The database assigns DocumentFolderID on insert, so it is only set after saving.
            Id(x => x.DocumentFolderID).GeneratedBy.Identity().Column("DocumentFolderID");
            Map(x => x.FolderName).Column("FolderName");
            Map(x => x.OrderInWorkflow).Column("OrderInWorkflow");
            Map(x => x.Optional).Column("Optional");
        }
    }
}
