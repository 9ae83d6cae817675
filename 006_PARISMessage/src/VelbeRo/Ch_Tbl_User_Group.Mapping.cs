/*
 * Maps Ch_Tbl_User_Group onto table ch_tbl_user_group with FluentNHibernate: a database-generated
 * key, a name of up to 100 characters and a tinyint group type.
 */
using System;
using FluentNHibernate.Mapping;
using FluentNHibernate;

namespace PARISMessage.VelbeRo
{
	#region class Ch_Tbl_User_GroupMap
	/// <summary>
	/// The FluentNHibernate mapping class for Ch_Tbl_User_GroupMap.
	/// </summary>
	public class Ch_Tbl_User_GroupMap : ClassMap<Ch_Tbl_User_Group>
	{
		public Ch_Tbl_User_GroupMap()
		{
			Table("ch_tbl_user_group");
			LazyLoad();
			// The database assigns UserGroupID on insert, so new groups are saved without an id.
			Id(x => x.UserGroupID)
				.Column("UserGroupID")
				.CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(11)
				.GeneratedBy.Identity();
			Map(x => x.UserGroupName)
				.Column("UserGroupName")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.UserGroupType)
				.Column("UserGroupType")
				.CustomType("Byte")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("tinyint")
				.Precision(3);
		}
	}
	#endregion
}
