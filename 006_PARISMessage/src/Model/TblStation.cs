/*
 * Holds one station row with its name and location text fields and maps it onto tblStation.
 * StationID is assigned, not generated, so callers must set it before saving. Every other column
 * is a nullable string bounded by the length given in the map.
 */
using PARISMessage.Model.Abstract;
using PARISMessage.Model;
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	[Serializable]
	public class TblStation
	{
		public TblStation() {}

		public virtual int StationID { get; set; }
		public virtual string StationName { get; set; }
		public virtual string Stockwerk { get; set; }
		public virtual string Fluegel { get; set; }
		public virtual string Zimmer { get; set; }
		/// <summary>
		/// Betten is kept as text, not a number, matching its string column.
		/// </summary>
		public virtual string Betten { get; set; }
		public virtual string StationKue { get; set; }

	}


	public class TblStationMap : ClassMap<TblStation>
	{
		public TblStationMap()
		{
			Table("tblStation");
			LazyLoad();
			Id(x => x.StationID).Column("StationID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			// The lengths here are the column sizes, so longer values will not fit the column.
			Map(x => x.StationName).Column("StationName").CustomType("String").Access.Property().Generated.Never().Length(255);
			Map(x => x.Stockwerk).Column("Stockwerk").CustomType("String").Access.Property().Generated.Never().Length(10);
			Map(x => x.Fluegel).Column("Fluegel").CustomType("String").Access.Property().Generated.Never().Length(20);
			Map(x => x.Zimmer).Column("Zimmer").CustomType("String").Access.Property().Generated.Never().Length(10);
			Map(x => x.Betten).Column("Betten").CustomType("String").Access.Property().Generated.Never().Length(10);
			Map(x => x.StationKue).Column("StationKue").CustomType("String").Access.Property().Generated.Never().Length(10);
		}		
	}
}
