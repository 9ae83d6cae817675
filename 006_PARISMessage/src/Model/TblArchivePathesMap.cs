/*
 * Maps TblArchivePathes onto tblArchivePathes column by column, with lazy proxies and a key that
 * the application assigns.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class TblArchivePathesMap : ClassMap<TblArchivePathes>
	{
	    public TblArchivePathesMap()
		{
			Table ("tblArchivePathes");
			LazyLoad();
			// The Assigned generator leaves ArchiveID untouched, so it has to be filled in before
			// Save.
			Id(x => x.ArchiveID).Column("ArchiveID").CustomType( "Int32" ).Access.Property().CustomSqlType(@"int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.ArchivePath).Column("ArchivePath").CustomType( "String" ).Access.Property().Generated.Never().Length(200);
			Map(x => x.ArchiveUNC).Column("ArchiveUNC").CustomType( "String" ).Access.Property().Generated.Never().Length(200);
			Map(x => x.MirrorPath).Column("MirrorPath").CustomType( "String" ).Access.Property().Generated.Never().Length(200);
			Map(x => x.MirrorUNC).Column("MirrorUNC").CustomType( "String" ).Access.Property().Generated.Never().Length(200);
			// ArchiveSize is not-null and matches the non-nullable int property, whereas Active
			// below has no such constraint and maps onto Nullable<bool>.
			Map(x => x.ArchiveSize).Column("ArchiveSize").CustomType( "Int32" ).Access.Property().Generated.Never().CustomSqlType(@"int").Not.Nullable().Precision(10);
			Map(x => x.Active).Column("Active").CustomType( "Boolean" ).Access.Property().Generated.Never().CustomSqlType(@"bit");
			// The default of 1 only affects generated DDL, because inserts send the property
			// value, which is true for new instances.
			Map(x => x.Changed).Column("Changed").CustomType( "Boolean" ).Access.Property().Generated.Never().Default("1").CustomSqlType(@"bit").Not.Nullable();
		}
  	}
}
