/*
 * Defines an entity keyed by a table-name string that holds a nullable integer LetzteID and a
 * required Changed flag, and maps it to tblLetzteID. New objects start with Changed true, matching
 * the column default of 1.
 */
using System;

using FluentNHibernate.Mapping;


namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblLetzteID
	/// </summary>
    [Serializable]
    public class TblLetzteID
	{
		public TblLetzteID()
		{
			Changed = true;
        }
		/// <summary>Primary Key</summary>
		public virtual string Tabellenname
		{
			get;
			set;
		}

		public virtual int? LetzteID
		{
			get;
			set;
		}

		public virtual bool Changed
		{
			get;
			set;
		}
	}

	public class TblLetzteIDMap : ClassMap<TblLetzteID>
	{
		public TblLetzteIDMap()
		{
			Table(@"tblLetzteID");
			LazyLoad();

			// The caller supplies this string key, of up to 255 characters, because no generator
			// creates it.
			Id(x => x.Tabellenname)
				.Column("Tabellenname")
                .CustomType("String")
				.Access.Property()
				.Not.Nullable()
				.Length(255)
				.Unique()
				.GeneratedBy.Assigned();

			Map(x => x.LetzteID)
				.Column("LetzteID")
                .CustomType("Int32")
            .Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(10);

			Map(x => x.Changed)
				.Column("Changed")
                .CustomType("Boolean")
            .Access.Property()
				.Generated.Never()
				.Default("1")
				.CustomSqlType("bit")
				.Not.Nullable();
		}
	}
}
