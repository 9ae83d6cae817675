/*
 * Maps Ch_TblSetting onto CH_TBL_SETTING, with ID generated by the database identity column and
 * the value kept as plain text.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblSettingMap : ClassMap<Ch_TblSetting>
    {
        public Ch_TblSettingMap()
        {
            this.Table(@"CH_TBL_SETTING");
            LazyLoad();

            Id(x => x.ID).GeneratedBy.Identity().Column("ID");
            Map(x => x.SettingName).Column("SettingName");
            Map(x => x.Value).Column("Value");
            Map(x => x.FK_UserID).Column("FK_UserID");
        }
    }
}
