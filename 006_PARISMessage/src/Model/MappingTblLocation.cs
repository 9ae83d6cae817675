/*
 * Defines a small entity and maps it to tblLocation, with LazyLoad allowing proxies. It has an
 * assigned integer key LocID and two optional text columns, Location and CurLocation, each up to
 * 255 characters.
 */
using System;

using NHibernate;
using NHibernate.Connection;
using NHibernate.Cfg;
using NHibernate.Type;
using NHibernate.Tool.hbm2ddl;

using FluentNHibernate.Mapping;
using System.Linq.Expressions;

namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblLocation
	/// </summary>
    [Serializable]
	public class TblLocation
	{
		/// <summary>
		/// Nothing is initialised here, so both strings start null and LocID starts at 0.
		/// </summary>
		public TblLocation()
		{
		}
		/// <summary>Primary Key</summary>
		public virtual int LocID
		{
			get;
			set;
		}

		public virtual string Location
		{
			get;
			set;
		}

		public virtual string CurLocation
		{
			get;
			set;
		}
	}

	public class TblLocationMap : ClassMap<TblLocation>
	{
		public TblLocationMap()
		{
			Table(@"tblLocation");
			LazyLoad();

		
			// LocID must be set in code before saving, since GeneratedBy.Assigned produces no
			// value.
			Id(x => x.LocID)
				.Length(10)
				.Column("LocID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			Map(x => x.Location)
				.Column("Location")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(255);

			Map(x => x.CurLocation)
				.Column("CurLocation")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(255);
		}
	}
}
