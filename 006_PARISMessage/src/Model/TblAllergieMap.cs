/*
 * Maps TblAllergie onto tblAllergie. The key is Assigned, so AllergieID must be set before saving,
 * and AllergieName is a nullable column of at most 50 characters.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblAllergieMap : ClassMap<TblAllergie>
	{
	    public TblAllergieMap()
		{
			Table ("tblAllergie");
			LazyLoad();
			Id(x => x.AllergieID).Column("AllergieID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.AllergieName).Column("AllergieName").CustomType( "String" ).Access.Property().Generated.Never().Length(50);
		}
  	}
}
