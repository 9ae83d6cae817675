/*
 * Maps Pm_TblProject onto PM_TBL_PROJECT with Fluent NHibernate, each property to a same-named
 * column; LazyLoad makes loaded instances proxies, which needs the entity's virtual members.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;

    public class Pm_TblProjectMap : ClassMap<Pm_TblProject>
    {
        public Pm_TblProjectMap()
        {
            Table("PM_TBL_PROJECT");
            LazyLoad();

            // Identity generation leaves ProjectID at zero until the row is inserted.
            Id(x => x.ProjectID).GeneratedBy.Identity().Column("ProjectID");
            Map(x => x.ProjectName).Column("ProjectName");
            Map(x => x.CreationDate).Column("CreationDate");
            // The FK_ ids map as scalar values, so loading a project fetches no related user,
            // customer or note rows.
            Map(x => x.FK_CreatedByUserID).Column("FK_CreatedByUserID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.ClosedDate).Column("ClosedDate");
            Map(x => x.Closed).Column("Closed");
            Map(x => x.FK_ProjectManager_UserID).Column("FK_ProjectManager_UserID");
            Map(x => x.FK_NoteTextEntryID).Column("FK_NoteTextEntryID");
        }
    }
}
