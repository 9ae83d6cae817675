/*
 * Maps TblAccessions onto tblAccessions with lazy-loading proxies.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblAccessionsMap : ClassMap<TblAccessions>
	{
	    public TblAccessionsMap()
		{
			Table ("tblAccessions");
			LazyLoad();
			// The key is Assigned, so AccessionID must be set before saving.
			Id(x => x.AccessionID).Column("AccessionID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.Accession).Column("Accession").CustomType( "String" ).Access.Property().Generated.Never().Not.Nullable().Length(255);
			// Default("1") only shapes generated DDL, because inserts carry the property value,
			// which the constructor sets to true.
			Map(x => x.Changed).Column("Changed").CustomType( "Boolean" ).Access.Property().Generated.Never().Default("1").CustomSqlType(@"bit").Not.Nullable();
		}
  	}
}
