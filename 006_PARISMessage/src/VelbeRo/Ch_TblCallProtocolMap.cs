/*
 * Maps Ch_TblCallProtocol onto CH_TBL_CALL_PROTOCOL, each property reading the column of the same
 * name.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblCallProtocolMap : ClassMap<Ch_TblCallProtocol>
    {
        public Ch_TblCallProtocolMap()
        {
            this.Table(@"CH_TBL_CALL_PROTOCOL");
            LazyLoad();

            // The database identity column supplies CallProtocolID, so NHibernate inserts the row
            // when it is saved to read the key back.
            Id(x => x.CallProtocolID).GeneratedBy.Identity().Column("CallProtocolID");
            Map(x => x.CallDate).Column("CallDate");
            Map(x => x.FK_CallingUserID).Column("FK_CallingUserID");
            Map(x => x.FK_CallResultID).Column("FK_CallResultID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.FK_ProtocolFileID).Column("FK_ProtocolFileID");
            Map(x => x.IncludeInCount).Column("IncludeInCount");
            Map(x => x.ProtocolText).Column("ProtocolText");
        }
    }
}
