/*
 * Maps Ch_Tbl_Version onto table ch_tbl_version with FluentNHibernate: a database-generated key, a
 * version string of up to 100 characters and a product key.
 */
using System;
using FluentNHibernate.Mapping;
using FluentNHibernate;

namespace PARISMessage.VelbeRo
{
	#region class Ch_Tbl_VersionMap
	/// <summary>
	/// The FluentNHibernate mapping class for Ch_Tbl_VersionMap.
	/// </summary>
	public class Ch_Tbl_VersionMap : ClassMap<Ch_Tbl_Version>
	{
		public Ch_Tbl_VersionMap()
		{
			Table("ch_tbl_version");
			LazyLoad();
			// Identity generation lets the database fill VersionID on insert.
			Id(x => x.VersionID)
				.Column("VersionID")
				.CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(11)
				.GeneratedBy.Identity();
			Map(x => x.VersionNumber)
				.Column("VersionNumber")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			// The property drops the underscore used by the column FK_ProductID.
			Map(x => x.FKProductID)
				.Column("FK_ProductID")
				.CustomType("Int32")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(11);
		}
	}
	#endregion
}
