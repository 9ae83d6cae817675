/*
 * Binds ChVwCallWorklist to the CH_VW_CALL_WORKLIST view as a read-only, lazily proxied class, so
 * NHibernate loads rows but does not write changes back.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class ChVwCallWorklistMap : ClassMap<ChVwCallWorklist>
    {
        public ChVwCallWorklistMap()
        {
            this.Table(@"CH_VW_CALL_WORKLIST");
            LazyLoad();

            ReadOnly();

            // Assigned means NHibernate never generates this key; CallWorklistID comes straight
            // from the view.
            Id(x => x.CallWorklistID).Column("CallWorklistID").GeneratedBy.Assigned();
            Map(x => x.ScheduledDate).Column("ScheduledDate");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.Phone).Column("Phone");
            Map(x => x.MobilePhone).Column("MobilePhone");
            Map(x => x.CustomerName).Column("CustomerName");
            // The key column is mapped a second time as an ordinary property, and Not.Insert and
            // Not.Update keep NHibernate from writing that column twice.
            Map(x => x.CallWorklistID).Column("CallWorklistID").Not.Nullable().Not.Insert().Not.Update();
            Map(x => x.IsDone).Column("IsDone");
            Map(x => x.FK_UserID).Column("FK_UserID");
            Map(x => x.FK_Status1ID).Column("FK_Status1ID");
            Map(x => x.FK_Status2ID).Column("FK_Status2ID");
            // These three properties read the view's FirstName, LastName and Title columns, whose
            // names differ from the property names.
            Map(x => x.CustomerFirstName).Column("FirstName");
            Map(x => x.CustomerLastName).Column("LastName");
            Map(x => x.CustomerTitle).Column("Title");
            Map(x => x.Level).Column("Level");
            Map(x => x.IsAlarm).Column("IsAlarm");
            Map(x => x.FK_PraxisID).Column("FK_PraxisID");
            Map(x => x.FK_CustomerTypeID).Column("FK_CustomerTypeID");
        }
    }
}
