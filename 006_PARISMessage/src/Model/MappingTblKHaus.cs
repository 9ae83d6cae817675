/*
 * Defines a plain entity stored in tblKHaus, with an integer key and seven optional text columns,
 * and its Fluent NHibernate mapping. The key is assigned by the application, and the empty
 * constructor leaves every string null, so any field left unset is written as NULL.
 */
using System;

using NHibernate;
using NHibernate.Connection;
using NHibernate.Cfg;
using NHibernate.Type;
using NHibernate.Tool.hbm2ddl;

using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblKHaus
	/// </summary>
    [Serializable]
	public class TblKHaus
	{
		public TblKHaus()
		{
		}
		/// <summary>Primary Key</summary>
		public virtual int KHausID
		{
			get;
			set;
		}

		public virtual string KHausName
		{
			get;
			set;
		}

		public virtual string KHausStrasse
		{
			get;
			set;
		}

		public virtual string KHNr
		{
			get;
			set;
		}

		public virtual string KHPLZ
		{
			get;
			set;
		}

		public virtual string KHOrt
		{
			get;
			set;
		}

		public virtual string KHTelefon
		{
			get;
			set;
		}

		public virtual string KHFax
		{
			get;
			set;
		}
	}

	public class TblKHausMap : ClassMap<TblKHaus>
	{
		public TblKHausMap()
		{
			Table(@"tblKHaus");
			LazyLoad();

			// No generator runs, so KHausID must be set before saving, and reusing an existing
			// value conflicts on save.
			Id(x => x.KHausID)
				.Column("KHausID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			// Each Length caps the size of the text column in the schema: 80 for KHausName,
			// KHausStrasse and KHOrt, 10 for KHNr and KHPLZ, and 50 for KHTelefon and KHFax.
			Map(x => x.KHausName)
				.Column("KHausName")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			Map(x => x.KHausStrasse)
				.Column("KHausStrasse")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			Map(x => x.KHNr)
				.Column("KHNr")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(10);

			Map(x => x.KHPLZ)
				.Column("KHPLZ")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(10);

			Map(x => x.KHOrt)
				.Column("KHOrt")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(80);

			Map(x => x.KHTelefon)
				.Column("KHTelefon")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(50);

			Map(x => x.KHFax)
				.Column("KHFax")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(50);
		}
	}
}
