/*
 * Maps TblBodyparts onto tblBodyparts with lazy proxies.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblBodypartsMap : ClassMap<TblBodyparts>
	{
	    public TblBodypartsMap()
		{
			Table ("tblBodyparts");
			LazyLoad();
			// BodypartID is Assigned and must be supplied before saving.
			Id(x => x.BodypartID).Column("BodypartID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.Bodypart).Column("Bodypart").CustomType( "String" ).Access.Property().Generated.Never().Length(255);
			// The column default of 1 only shapes DDL, and inserts carry the property value, which
			// is true from the constructor.
			Map(x => x.Changed).Column("Changed").CustomType( "Boolean" ).Access.Property().Generated.Never().Default("1").CustomSqlType(@"bit").Not.Nullable();
		}
  	}
}
