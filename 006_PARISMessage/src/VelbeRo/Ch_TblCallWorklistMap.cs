/*
 * Maps Ch_TblCallWorklist onto CH_TBL_CALL_WORKLIST as a writable, lazily proxied class.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblCallWorklistMap : ClassMap<Ch_TblCallWorklist>
    {
        public Ch_TblCallWorklistMap()
        {
            this.Table(@"CH_TBL_CALL_WORKLIST");
            LazyLoad();

            // CallWorklistID comes from the database identity column and is read back after
            // NHibernate inserts the row.
            Id(x => x.CallWorklistID).GeneratedBy.Identity().Column("CallWorklistID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.ScheduledDate).Column("ScheduledDate");
            Map(x => x.FK_UserID).Column("FK_UserID");
            Map(x => x.IsDone).Column("IsDone");
            Map(x => x.Level).Column("Level");
            Map(x => x.IsAlarm).Column("IsAlarm");
        }
    }
}
