/*
 * Maps TblSetting to tblSetting with an identity key; FK_UserID is a plain nullable int column,
 * not a reference that loads a user entity.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblSettingMap : ClassMap<TblSetting>
	{
		public TblSettingMap()
		{
			Table("tblSetting");
			LazyLoad();
			Id(x => x.SettingID).GeneratedBy.Identity().Column("SettingID");
			Map(x => x.FK_UserID).Column("FK_UserID");
			Map(x => x.SettingName).Column("SettingName");
			Map(x => x.SettingValue).Column("SettingValue");
		}
	}
	
}
