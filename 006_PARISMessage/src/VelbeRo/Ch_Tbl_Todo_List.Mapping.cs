/*
 * Maps Ch_Tbl_Todo_List onto table ch_tbl_todo_list with FluentNHibernate. The database generates
 * the key. Documents is a set of text entries found through their FK_ToDo_ListID column, and the
 * later columns use default mappings.
 */
using System;
using FluentNHibernate.Mapping;
using FluentNHibernate;

namespace PARISMessage.VelbeRo
{
	#region class Ch_Tbl_Todo_ListMap
	/// <summary>
	/// The FluentNHibernate mapping class for Ch_Tbl_Todo_ListMap.
	/// </summary>
	public class Ch_Tbl_Todo_ListMap : ClassMap<Ch_Tbl_Todo_List>
	{
		public Ch_Tbl_Todo_ListMap()
		{
			Table("ch_tbl_todo_list");
			LazyLoad();
			Id(x => x.ToDoListID)
				.Column("ToDoListID")
				.CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(11)
				.GeneratedBy.Identity();
			Map(x => x.Description)
				.Column("Description")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.FK_ServiceEventID)
				.Column("FK_ServiceEventID")
				.CustomType("Int32")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(11);
			Map(x => x.Closed)
				.Column("Closed")
				.CustomType("Byte")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("tinyint")
				.Precision(3);
			Map(x => x.TaskDueDate)
				.Column("TaskDueDate")
				.CustomType("DateTime")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("datetime");



			// The foreign key lives on the text entries. Inverse leaves that key to the entry
			// side, so adding to the set writes nothing. Cascade.None saves no entries with the
			// list. Not.LazyLoad loads the set along with the list.
			HasMany<Alm_Tbl_Text_Entry>(x => x.Documents)
				.KeyColumns.Add("FK_ToDo_ListID", mapping =>
				{
					mapping.Name("FK_ToDo_ListID").Nullable();
				})
				.Access.Property()
				.AsSet()
				.Cascade.None()
				.Not.LazyLoad()
				.Inverse()
				.Generic();


            

			// These mappings give only the column name; types and sizes come from the property
			// types.
			Map(x=>x.FK_ToDoListTypeID).Column("FK_ToDoListTypeID");
            Map(x => x.FK_ParentToDoListID).Column("FK_ParentToDoListID");
            Map(x => x.FK_UserID).Column("FK_UserID");
			Map(x => x.MinutesWorked).Column("MinutesWorked");
			Map(x => x.MinutesPlanned).Column("MinutesPlanned");
			Map(x => x.TaskStartDate).Column("TaskStartDate");
			Map(x => x.Priority).Column("Priority");
			Map(x => x.FK_CustomerID).Column("FK_CustomerID");

		}
	}
	#endregion
}
