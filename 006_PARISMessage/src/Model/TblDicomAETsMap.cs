/*
 * A FluentNHibernate class map that ties each TblDicomAETs property to the tblDicomAETs column of
 * the same name. AETID is the key, and the application supplies it itself.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
	/// <summary>
	/// Maps TblDicomAETs to tblDicomAETs. AETID is assigned, not generated.
	/// </summary>
	public class TblDicomAETsMap : ClassMap<TblDicomAETs>
	{
		public TblDicomAETsMap()
		{
			Table("tblDicomAETs");
			// Lazy loading lets NHibernate hand out proxies of this entity, so every mapped member
			// of TblDicomAETs must stay overridable.
			LazyLoad();
			// With an assigned id, NHibernate creates no key on insert. A new row needs its AETID
			// set before it is saved, and two rows given the same AETID collide on the key.
			Id(x => x.AETID).Column("AETID").GeneratedBy.Assigned();
			Map(x => x.AET).Column("AET");
			// The column and property names are spelled IPAdress here, and both must keep that
			// spelling for the mapping to match the table.
			Map(x => x.IPAdress).Column("IPAdress");
			Map(x => x.IPPort).Column("IPPort");
			Map(x => x.CallingAET).Column("CallingAET");
			Map(x => x.CallingHostName).Column("CallingHostName");
			Map(x => x.AETSiemens).Column("AETSiemens");
			Map(x => x.AETDicomForward).Column("AETDicomForward");
			Map(x => x.AETHTMLForward).Column("AETHTMLForward");
			Map(x => x.AETOverWrite).Column("AETOverWrite");
			Map(x => x.ModalityName).Column("ModalityName");
			Map(x => x.ModalityType).Column("ModalityType");
			Map(x => x.ModalityLocation).Column("ModalityLocation");
			Map(x => x.ReceivedImages).Column("ReceivedImages");
			Map(x => x.StoreOnly).Column("StoreOnly");
			Map(x => x.QROnly).Column("QROnly");
			Map(x => x.Changed).Column("Changed");
			Map(x => x.InternalID).Column("InternalID");
			Map(x => x.ForwardNewOnly).Column("ForwardNewOnly");
			Map(x => x.UserManagement).Column("UserManagement");
			Map(x => x.WLSendOnce).Column("WLSendOnce");
			Map(x => x.StandardExamTime).Column("StandardExamTime");
			Map(x => x.WorkStart).Column("WorkStart");
			Map(x => x.WorkEnd).Column("WorkEnd");
			Map(x => x.WorkDays).Column("WorkDays");
			Map(x => x.AgentForward).Column("AgentForward");
		}
	}
}
