/*
 * Defines a customer status with a description and an optional numeric type, mapped to the
 * CH_TBL_CUSTOMER_STATUS table with an identity key.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChTblCustomerStatus
    {
        public virtual int CustomerStatusID
        {
            get;
            set;
        }

        public virtual string StatusDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a loaded status can come back with no type at all.
        /// </summary>
        public virtual int? StatusType
        {
            get;
            set;
        }
    }

    public class ChTblCustomerStatusMap : ClassMap<ChTblCustomerStatus>
    {
        public ChTblCustomerStatusMap()
        {
            Table("CH_TBL_CUSTOMER_STATUS");
            LazyLoad();
            Id(x => x.CustomerStatusID).GeneratedBy.Identity().Column("CustomerStatusID");
            Map(x => x.StatusDescription).Column("StatusDescription");
            Map(x => x.StatusType).Column("StatusType");
        }
    }
}
