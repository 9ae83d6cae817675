/*
 * Maps rows of the CH_VIEW_CALLS_INFO_COUNT view to an entity with a Guid key and nullable
 * CallCount, InfoCount, y, m and d integers.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChViewCallsInfoCount
    {

        public virtual Guid Id
        {
            get;
            set;
        }

        public virtual int? y
        {
            get;
            set;
        }

        public virtual int? m
        {
            get;
            set;
        }

        public virtual int? CallCount
        {
            get;
            set;
        }

        public virtual int? InfoCount
        {
            get;
            set;
        }

        public virtual int? d
        {
            get;
            set;
        }
    }
    public class ChViewCallsInfoCountMap : ClassMap<ChViewCallsInfoCount>
    {
        public ChViewCallsInfoCountMap()
        {
            Table("CH_VIEW_CALLS_INFO_COUNT");
            LazyLoad();
            // Read-only, like the other Guid-keyed view maps, so NHibernate does not flush changes
            // made to loaded rows.
            ReadOnly();
            // Rows are told apart only by the Id column, so two rows sharing an Id would come back
            // as one instance within a session.
            Id(x => x.Id).Column("Id").GeneratedBy.Guid();
            Map(x => x.y).Column("y");
            Map(x => x.m).Column("m");
            Map(x => x.CallCount).Column("CallCount");
            Map(x => x.InfoCount).Column("InfoCount");
            Map(x => x.d).Column("d");
        }
    }
}
