/*
 * Maps rows of the CH_VIEW_GET_LAST_CALLS view to an entity keyed by CallProtocolID. Each row
 * carries the call date, calling user, call result, customer, protocol file, a count flag,
 * protocol text and customer name. Unlike the Guid-keyed view maps, this one is not marked
 * read-only and uses an assigned key, taken straight from the CallProtocolID column of each row.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChViewGetLastCalls
    {
        public virtual int CallProtocolID
        {
            get;
            set;
        }

        public virtual DateTime? CallDate
        {
            get;
            set;
        }

        public virtual int? FK_CallingUserID
        {
            get;
            set;
        }

        public virtual int? FK_CallResultID
        {
            get;
            set;
        }

        public virtual int? FK_CustomerID
        {
            get;
            set;
        }

        public virtual int? FK_ProtocolFileID
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable bool, so a row can report true, false or no value at all.
        /// </summary>
        public virtual bool? IncludeInCount
        {
            get;
            set;
        }

        public virtual string ProtocolText
        {
            get;
            set;
        }

        public virtual string CustomerName
        {
            get;
            set;
        }
    }

    public class ChViewGetLastCallsMap : ClassMap<ChViewGetLastCalls>
    {
        public ChViewGetLastCallsMap()
        {
            Table("CH_VIEW_GET_LAST_CALLS");
            LazyLoad();
            Id(x => x.CallProtocolID).Column("CallProtocolID").GeneratedBy.Assigned();
            Map(x => x.CallDate).Column("CallDate");
            Map(x => x.FK_CallingUserID).Column("FK_CallingUserID");
            Map(x => x.FK_CallResultID).Column("FK_CallResultID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.FK_ProtocolFileID).Column("FK_ProtocolFileID");
            Map(x => x.IncludeInCount).Column("IncludeInCount");
            Map(x => x.ProtocolText).Column("ProtocolText");
            Map(x => x.CustomerName).Column("CustomerName");
        }
    }
}
