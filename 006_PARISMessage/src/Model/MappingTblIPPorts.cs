/*
 * Defines an entity whose only data is an integer port value, used as its key, plus a Changed
 * flag, and maps it to tblIPPorts with Fluent NHibernate. New objects start with Changed true,
 * matching the column default of 1.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	/// <summary>
	/// Fluent NHibernate mapping for namespace PARISMessage.Model class TblIPPorts
	/// </summary>
    [Serializable]
	public class TblIPPorts
	{
		public TblIPPorts()
		{
			Changed = true;
		}
		/// <summary>Primary Key</summary>
		public virtual int IPPort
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

	public class TblIPPortsMap : ClassMap<TblIPPorts>
	{
		public TblIPPortsMap()
		{
			Table(@"tblIPPorts");
			LazyLoad();

			// GeneratedBy.Assigned creates no key, so IPPort must be set in code before saving.
			Id(x => x.IPPort)
				.Column("IPPort")
                .CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(10)
				.GeneratedBy.Assigned();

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
