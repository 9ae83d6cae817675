/*
 * Maps the TblFacharzt entity to table tblFacharzt with Fluent NHibernate. The mapping has an
 * assigned integer key, eight optional text columns and one optional integer column. Loading is
 * lazy, so NHibernate may return proxies for TblFacharzt. The Length values set the sizes of the
 * text columns, from 10 up to 80 characters.
 */
using System;

using System.Linq.Expressions;

using NHibernate;
using NHibernate.Connection;
using NHibernate.Cfg;
using NHibernate.Type;
using NHibernate.Tool.hbm2ddl;

using FluentNHibernate.Mapping;


namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblFacharzt
	/// </summary>
	public class TblFacharztMap : ClassMap<TblFacharzt>
	{
		public TblFacharztMap()
		{
			Table(@"tblFacharzt");
			LazyLoad();

		
			// FArztID is not generated, so it must be set in code before the entity is saved.
			Id(x => x.FArztID)
				.Length(10)
				.Column("FArztID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			Map(x => x.FAAnrede)
				.Column("FAAnrede")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(10);

			Map(x => x.FATitel1)
				.Column("FATitel1")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(10);

			Map(x => x.FATitel2)
				.Column("FATitel2")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(20);

			Map(x => x.FANachname)
				.Column("FANachname")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			Map(x => x.FAVorname)
				.Column("FAVorname")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			Map(x => x.FAGebiet)
				.Column("FAGebiet")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			// FKeyStationID1 is mapped as a plain int column without Not.Nullable and with no
			// reference to another entity, so NHibernate loads no related object for it.
			Map(x => x.FKeyStationID1)
				.Column("FKeyStationID1")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.FADWahl)
				.Column("FADWahl")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(10);

			Map(x => x.FATelefon)
				.Column("FATelefon")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(50);
		}
	}
}
