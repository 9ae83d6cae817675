/*
 * Maps ViewDicomrouting onto VIEW_DicomRouting, with RoutingID as its identifier and lengths and
 * nullability given for each column.
 */
using System;
using FluentNHibernate.Mapping;
namespace PARISMessage.Model
{
    public class ViewDicomroutingMap : ClassMap<ViewDicomrouting>
	{
		public ViewDicomroutingMap()
		{
			// Keeps schema export and update from creating, altering or dropping
			// VIEW_DicomRouting.
			SchemaAction.None();
			Table("VIEW_DicomRouting");
			// Assigned means NHibernate takes RoutingID as read from the database and never
			// generates one.
			Id(x => x.RoutingID).Column("RoutingID").GeneratedBy.Assigned();
			// With SchemaAction.None, Not.Nullable and Length create no database constraints; they
			// only describe the columns.
			Map(x => x.RoutingAET).Column("RoutingAET").Not.Nullable().Length(50);
			Map(x => x.CallingAET).Column("CallingAET").Length(50);
			Map(x => x.RoutingType).Column("RoutingType").Not.Nullable().Length(255);
			Map(x => x.RoutingValue).Column("RoutingValue").Length(255);
			Map(x => x.RoutingBegin).Column("RoutingBegin").Not.Nullable();
			Map(x => x.RoutingEnd).Column("RoutingEnd");
			Map(x => x.RoutingPriority).Column("RoutingPriority").Not.Nullable().Precision(10);
			Map(x => x.Tabellenname).Column("Tabellenname").Not.Nullable().Length(255);
			Map(x => x.Tabellenfeld).Column("Tabellenfeld").Not.Nullable().Length(255);
			Map(x => x.FKeyRoutingTypeID).Column("FKeyRoutingTypeID").Not.Nullable().Precision(10);
			Map(x => x.FKeyCallingAETID).Column("FKeyCallingAETID").Not.Nullable().Precision(10);
		}
	}
}
