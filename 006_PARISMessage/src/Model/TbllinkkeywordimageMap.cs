/*
 * Maps the keyword-image link table as a flat entity with an identity key; both foreign keys are
 * plain non-null ints, not NHibernate associations.
 */
using System;

using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TbllinkkeywordimageMap : ClassMap<Tbllinkkeywordimage>
	{
		public TbllinkkeywordimageMap()
		{
			Table("tblLinkKeywordImage");
			LazyLoad();
			Id(x => x.Id).GeneratedBy.Identity().Column("Id");
			Map(x => x.FKey_KeywordID).Column("FKey_KeywordID").Not.Nullable();
			Map(x => x.FKey_ImageID).Column("FKey_ImageID").Not.Nullable();
		}
	}
}
