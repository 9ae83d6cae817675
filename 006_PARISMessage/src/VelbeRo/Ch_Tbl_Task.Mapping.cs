/*
 * Maps Ch_Tbl_Task onto table ch_tbl_task with FluentNHibernate and gives every column its name,
 * CLR type, SQL type and size. The class is lazy-loaded and its key is assigned by the caller, not
 * by the database. Most properties use a column of the same name; the two foreign keys map to
 * underscored columns.
 */
using System;
using FluentNHibernate.Mapping;
using FluentNHibernate;

namespace PARISMessage.VelbeRo
{
	#region class Ch_Tbl_TaskMap
	/// <summary>
	/// The FluentNHibernate mapping class for Ch_Tbl_TaskMap.
	/// </summary>
	public class Ch_Tbl_TaskMap : ClassMap<Ch_Tbl_Task>
	{
		public Ch_Tbl_TaskMap()
		{
			Table("ch_tbl_task");
			// Lets the session hand out proxies for tasks, which works because every Ch_Tbl_Task
			// member is virtual.
			LazyLoad();
			// Assigned generation means NHibernate never creates TaskID, so each new task needs a
			// unique id set before it is saved.
			Id(x => x.TaskID)
				.Column("TaskID")
				.CustomType("Int32")
				.Access.Property()
				.CustomSqlType("int")
				.Not.Nullable()
				.Precision(11)
				.GeneratedBy.Assigned();
			Map(x => x.AllDay)
				.Column("AllDay")
				.CustomType("Byte")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("tinyint")
				.Precision(3);
			// Length(100) is the string size for this column and for the other text columns below.
			Map(x => x.Description)
				.Column("Description")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.TaskEnd)
				.Column("TaskEnd")
				.CustomType("DateTime")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("datetime");
			Map(x => x.TaskStart)
				.Column("TaskStart")
				.CustomType("DateTime")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("datetime");
			Map(x => x.Label)
				.Column("Label")
				.CustomType("Int16")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("smallint")
				.Precision(6);
			Map(x => x.Location)
				.Column("Location")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.ResourceID)
				.Column("ResourceID")
				.CustomType("Int32")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(11);
			Map(x => x.Status)
				.Column("Status")
				.CustomType("Int16")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("smallint")
				.Precision(6);
			Map(x => x.Subject)
				.Column("Subject")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.Type)
				.Column("Type")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			// The property name drops the underscore that the column FK_ServiceCallID has;
			// FKLeadID and FK_LeadID below do the same.
			Map(x => x.FKServiceCallID)
				.Column("FK_ServiceCallID")
				.CustomType("Int32")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(11);
			Map(x => x.ReminderInfo)
				.Column("ReminderInfo")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			// The GUID is stored as a 100-character string, not a native uniqueidentifier type.
			Map(x => x.TaskGUID)
				.Column("TaskGUID")
				.CustomType("String")
				.Access.Property()
				.Generated.Never()
				.Length(100);
			Map(x => x.FKLeadID)
				.Column("FK_LeadID")
				.CustomType("Int32")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("int")
				.Precision(11);
			// A bit column maps to Boolean here, whereas AllDay uses a tinyint mapped to Byte.
			Map(x => x.ShowOnScheduler)
				.Column("ShowOnScheduler")
				.CustomType("Boolean")
				.Access.Property()
				.Generated.Never()
				.CustomSqlType("bit")
				.Precision(1);

            // These two use only defaults: the column takes the property name and the type comes
            // from the non-nullable int property.
            Map(x => x.FK_ProjectID);
            Map(x => x.FK_ParentTaskID);



		}
	}
	#endregion
}
