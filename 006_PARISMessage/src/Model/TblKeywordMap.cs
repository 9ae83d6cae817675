/*
 * Maps Tblkeyword to table tblKeyword: the database assigns KeywordID as an identity, and Keyword
 * is a plain column.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblkeywordMap : ClassMap<Tblkeyword>
	{
		public TblkeywordMap()
		{
			Table("tblKeyword");
			LazyLoad();
			Id(x => x.KeywordID).GeneratedBy.Identity().Column("KeywordID");
			Map(x => x.Keyword).Column("Keyword");
		}
	}
}
