/*
 * Defines a status row with name, type and colour and maps it onto tblStatus. StatusID is
 * assigned, not generated, so callers must set it before saving.
 */
using PARISMessage.Model.Abstract;
using PARISMessage.Model;
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	[Serializable]
	public class TblStatus
	{
		public TblStatus() {}

		public virtual int StatusID { get; set; }
		public virtual string StatusName { get; set; }
		/// <summary>
		/// Nullable because the tinyint column allows null; any value must fit in 0 to 255.
		/// </summary>
		public virtual Byte? Type { get; set; }
		public virtual string Color { get; set; }

	}


	public class TblStatusMap : ClassMap<TblStatus>
	{
		public TblStatusMap()
		{
			Table("tblStatus");
			LazyLoad();
			Id(x => x.StatusID).Column("StatusID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			// Names longer than 20 characters will not fit the column.
			Map(x => x.StatusName).Column("StatusName").CustomType("String").Access.Property().Generated.Never().Length(20);
			Map(x => x.Type).Column("Type").CustomType("Byte").Access.Property().Generated.Never().CustomSqlType("tinyint").Precision(3);
			Map(x => x.Color).Column("Color").CustomType("String").Access.Property().Generated.Never().Length(10);
		}		
	}
}
