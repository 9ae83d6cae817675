/*
 * Maps TblAssets onto tblAssets with lazy proxies and an assigned integer key.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblAssetsMap : ClassMap<TblAssets>
	{
	    public TblAssetsMap()
		{
			Table ("tblAssets");
			LazyLoad();
			// AssetID must be set by the caller, because the Assigned generator produces no value.
			Id(x => x.AssetID).Column("AssetID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			// AssetID1 is its own 255-character string column apart from the integer key, and
			// TblBag.FKeyAssetID1 is declared with the same length.
			Map(x => x.AssetID1).Column("AssetID1").CustomType( "String" ).Access.Property().Generated.Never().Length(255);
			Map(x => x.AssetType).Column("AssetType").CustomType( "String" ).Access.Property().Generated.Never().Length(255);
			Map(x => x.Location).Column("Location").CustomType( "String" ).Access.Property().Generated.Never().Length(50);
			Map(x => x.CurLocation).Column("CurLocation").CustomType( "String" ).Access.Property().Generated.Never().Length(50);
			// No not-null constraint applies here, so a null bit reads back as a null Issue.
			Map(x => x.Issue).Column("Issue").CustomType( "Boolean" ).Access.Property().Generated.Never().CustomSqlType(@"bit");
		}
  	}
}
