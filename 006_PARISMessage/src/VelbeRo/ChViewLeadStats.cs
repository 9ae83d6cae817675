/*
 * Maps rows of the CH_VIEW_LEAD_STATS view to a read-only entity with a Guid key. Each row holds a
 * lead's institution, product, status and user group names, its open date, a combo order and the
 * user group key.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChViewLeadStats
    {
        public virtual Guid Id
        {
            get;
            set;
        }

        public virtual string InstitutionName
        {
            get;
            set;
        }

        public virtual string ProductName
        {
            get;
            set;
        }

        public virtual string StatusName
        {
            get;
            set;
        }

        public virtual string UserGroupName
        {
            get;
            set;
        }

        public virtual DateTime? OpenDate
        {
            get;
            set;
        }

        /// <summary>
        /// LeadID is the only non-key property declared as a plain int and mapped Not.Nullable. A
        /// null in that column could not be placed into the property when a row is loaded.
        /// </summary>
        public virtual int LeadID
        {
            get;
            set;
        }

        /// <summary>
        /// Held as a nullable byte, so the column's values must fit the range 0 to 255.
        /// </summary>
        public virtual byte? OrderInCombo
        {
            get;
            set;
        }

        public virtual int? FK_UserGroupID
        {
            get;
            set;
        }
    }

    public class ChViewLeadStatsMap : ClassMap<ChViewLeadStats>
    {
        public ChViewLeadStatsMap()
        {
            Table("CH_VIEW_LEAD_STATS");
            LazyLoad();
            ReadOnly();
            Id(x => x.Id).Column("Id").GeneratedBy.Guid();
            Map(x => x.InstitutionName).Column("InstitutionName");
            Map(x => x.ProductName).Column("ProductName");
            Map(x => x.StatusName).Column("StatusName");
            Map(x => x.UserGroupName).Column("UserGroupName");
            Map(x => x.OpenDate).Column("OpenDate");
            Map(x => x.LeadID).Column("LeadID").Not.Nullable();
            Map(x => x.OrderInCombo).Column("OrderInCombo");
            Map(x => x.FK_UserGroupID).Column("FK_UserGroupID");
        }
    }
}
