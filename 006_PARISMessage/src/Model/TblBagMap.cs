/*
 * Maps TblBag onto tblBag with lazy proxies.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblBagMap : ClassMap<TblBag>
	{
	    public TblBagMap()
		{
			Table ("tblBag");
			LazyLoad();
			// Assigned key: BoxID must be set before saving.
			Id(x => x.BoxID).Column("BoxID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.FKeyAssetID1).Column("FKeyAssetID1").CustomType( "String" ).Access.Property().Generated.Never().Length(255);
			Map(x => x.BoxName).Column("BoxName").CustomType( "String" ).Access.Property().Generated.Never().Length(255);
			// Change maps onto a column that is also named Change, and its DDL default of 1
			// matches the true that the constructor sets.
			Map(x => x.Change).Column("Change").CustomType( "Boolean" ).Access.Property().Generated.Never().Default("1").CustomSqlType(@"bit").Not.Nullable();
		}
  	}
}
