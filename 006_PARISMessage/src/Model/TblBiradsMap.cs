/*
 * Maps TblBirads onto tblBirads with lazy proxies.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblBiradsMap : ClassMap<TblBirads>
	{
	    public TblBiradsMap()
		{
			Table ("tblBirads");
			LazyLoad();
			// With the Identity generator the database fills in ID on insert, so new objects leave
			// it unset and get it back after Save.
			Id(x => x.ID).Column("ID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Identity();
			Map(x => x.Code).Column("Code").CustomType( "String" ).Access.Property().Generated.Never().Nullable().Length(10);
			Map(x => x.Descr).Column("Descr").CustomType( "String" ).Access.Property().Generated.Never().Nullable().Length(50);
			// Only a column name is given, so the NHibernate type follows the property's own type.
			Map(x => x.HighlightColor).Column("HighlightColor");
		}
  	}
}
