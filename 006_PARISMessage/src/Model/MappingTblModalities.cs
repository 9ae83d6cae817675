/*
 * Defines an entity and maps it to tblModalities. It has an assigned integer key ModID, an
 * optional Modality text of up to 255 characters and a Changed flag that the constructor sets to
 * true.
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
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblModalities
	/// </summary>
    [Serializable]
    public class TblModalities
	{
		public TblModalities()
		{
			Changed = true;
        }


		public virtual bool Changed
		{
			get;
			set;
		}


		public virtual int ModID
		{
			get;
			set;
		}

		public virtual string Modality
		{
			get;
			set;
		}
	}

	public class TblModalitiesMap : ClassMap<TblModalities>
	{
		public TblModalitiesMap()
		{
			Table(@"tblModalities");
			LazyLoad();

			// ModID has no generator, so the caller must choose a value before saving.
			Id(x => x.ModID)
				.Column("ModID")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

			Map(x => x.Modality)
				.Column("Modality")
                .CustomType("String")
            .Access.Property()
				.Generated.Never()
				.Length(255);
		}
	}
}
