/*
 * Maps Tblimageflowlog to table tblImageFlowLog, each property to the column of the same name,
 * with an identity key the database fills on insert.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	public class TblimageflowlogMap : ClassMap<Tblimageflowlog>
	{
		public TblimageflowlogMap()
		{
			Table("tblImageFlowLog");
			LazyLoad();
			// Because the key exists only after insert, NHibernate runs the insert as soon as the
			// object is saved, to learn the ID.
			Id(x => x.ID).GeneratedBy.Identity().Column("ID");
			Map(x => x.StudyUID).Column("StudyUID");
			Map(x => x.SeriesUID).Column("SeriesUID");
			Map(x => x.ImageUID).Column("ImageUID");
			Map(x => x.PatientName).Column("PatientName");
			Map(x => x.Site).Column("Site");
			Map(x => x.Direction).Column("Direction");
			Map(x => x.EventDate).Column("EventDate");
			Map(x => x.ForwardedTo).Column("ForwardedTo");
			Map(x => x.ForwardedDate).Column("ForwardedDate");
		}
	}
}
