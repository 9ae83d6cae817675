/*
 * Defines a link row between a parent customer and a child customer and maps it to
 * CH_TBL_LINK_CUSTOMER_CUSTOMER. The row has its own identity key rather than a composite key
 * built from the two customer IDs.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChTblLinkCustomerCustomer
    {
        /// <summary>
        /// Both customer IDs are plain ints, so a link saved with one side unset writes 0 rather
        /// than null.
        /// </summary>
        public virtual int FK_ParentCustomerID
        {
            get;
            set;
        }

        public virtual int FK_ChildCustomerID
        {
            get;
            set;
        }

        public virtual int ID
        {
            get;
            set;
        }

    }
    public class ChTblLinkCustomerCustomerMap : ClassMap<ChTblLinkCustomerCustomer>
    {
        public ChTblLinkCustomerCustomerMap()
        {
            Table("CH_TBL_LINK_CUSTOMER_CUSTOMER");
            Id(x => x.ID).Column("ID").GeneratedBy.Identity();
            Map(x => x.FK_ChildCustomerID).Column("FK_ChildCustomerID");
            Map(x => x.FK_ParentCustomerID).Column("FK_ParentCustomerID");
            LazyLoad();
        }
    }
}
