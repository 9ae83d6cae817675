/*
 * Maps rows of the CH_VIEW_CALLCOUNT view to an entity with a Guid key, a required Username, and
 * nullable counted, notcounted, y, m and d integers.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChViewCallcount
    {
        public virtual Guid Id
        {
            get;
            set;
        }

        public virtual int? counted
        {
            get;
            set;
        }

        public virtual int? notcounted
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

        public virtual int? d
        {
            get;
            set;
        }

        public virtual string Username
        {
            get;
            set;
        }
    }

    public class ChViewCallcountMap : ClassMap<ChViewCallcount>
    {
        public ChViewCallcountMap()
        {
            Table("CH_VIEW_CALLCOUNT");
            LazyLoad();
            // ReadOnly marks the class immutable for NHibernate, so changes made to loaded
            // instances are not written back to the view.
            ReadOnly();
            // The Guid generator only matters on insert. For loaded rows Id is read from the
            // view's Id column, so rows sharing an Id would resolve to one instance within a
            // session.
            Id(x => x.Id).Column("Id").GeneratedBy.Guid();
            Map(x => x.counted).Column("counted");
            Map(x => x.notcounted).Column("notcounted");
            Map(x => x.y).Column("y");
            Map(x => x.m).Column("m");
            Map(x => x.d).Column("d");
            Map(x => x.Username).Column("Username").Not.Nullable();
        }
    }
}
