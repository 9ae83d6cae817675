/*
 * Maps the TblDensity entity to table tblDensity, with a key the database generates and two plain
 * text columns.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblDensityMap : ClassMap<TblDensity>
	{
		public TblDensityMap()
		{
			Table("tblDensity");
			LazyLoad();
			Id(x => x.ID).GeneratedBy.Identity().Column("ID");
			Map(x => x.Code).Column("Code");
			Map(x => x.Description).Column("Description");
		}
	}
}
