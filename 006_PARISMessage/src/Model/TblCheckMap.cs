/*
 * Maps TblCheck onto tblCheck with lazy proxies, a database-generated key and not-null columns for
 * the date and all four decimal values.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblCheckMap : ClassMap<TblCheck>
	{
	    public TblCheckMap()
		{
			Table ("tblCheck");
			LazyLoad();
			// Identity leaves CheckID to the database, so new objects keep it at 0 until Save
			// reads back the generated value.
			Id(x => x.CheckID).Column("CheckID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Identity();
			// Not-null matches the non-nullable DateTime property, so an unset CheckDate is
			// written as DateTime.MinValue.
			Map(x => x.CheckDate).Column("CheckDate").CustomType( "DateTime" ).Access.Property().Generated.Never().CustomSqlType(@"datetime").Not.Nullable();
			// Precision(28) is set without a Scale for this column and for the three decimal
			// columns that follow.
			Map(x => x.CheckArchiveSpace).Column("CheckArchiveSpace").CustomType( "Decimal" ).Access.Property().Generated.Never().CustomSqlType(@"decimal").Not.Nullable().Precision(28);
			Map(x => x.CheckArchiveSpaceFree).Column("CheckArchiveSpaceFree").CustomType( "Decimal" ).Access.Property().Generated.Never().CustomSqlType(@"decimal").Not.Nullable().Precision(28);
			Map(x => x.CheckArchiveSpaceUsed).Column("CheckArchiveSpaceUsed").CustomType( "Decimal" ).Access.Property().Generated.Never().CustomSqlType(@"decimal").Not.Nullable().Precision(28);
			Map(x => x.CheckArchiveSpaceUsedNew).Column("CheckArchiveSpaceUsedNew").CustomType( "Decimal" ).Access.Property().Generated.Never().CustomSqlType(@"decimal").Not.Nullable().Precision(28);
		}
  	}
}
