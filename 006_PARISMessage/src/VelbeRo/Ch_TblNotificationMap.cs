/*
 * Maps Ch_TblNotification onto CH_TBL_NOTIFICATION; ID comes from the database identity column,
 * and FK_NotificationForUserName is stored as a plain string.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblNotificationMap : ClassMap<Ch_TblNotification>
    {
        public Ch_TblNotificationMap()
        {
            this.Table(@"CH_TBL_NOTIFICATION");
            LazyLoad();

            Id(x => x.ID).GeneratedBy.Identity().Column("ID");
            Map(x => x.FK_NotificationForUserName).Column("FK_NotificationForUserName");
            Map(x => x.FK_ServiceCallID).Column("FK_ServiceCallID");
        }
    }
}
