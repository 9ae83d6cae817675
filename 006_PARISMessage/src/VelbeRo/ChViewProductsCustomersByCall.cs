/*
 * Maps rows of the CH_VIEW_PRODUCTS_CUSTOMERS_BY_CALL view to a read-only entity with a Guid key.
 * Each row holds a customer's last name and location, a product name and version number, and a
 * reason name.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChViewProductsCustomersByCall
    {

        public virtual Guid Id
        {
            get;
            set;
        }

        public virtual string LastName
        {
            get;
            set;
        }

        public virtual string Location
        {
            get;
            set;
        }

        public virtual string ProductName
        {
            get;
            set;
        }

        public virtual string VersionNumber
        {
            get;
            set;
        }

        public virtual string ReasonName
        {
            get;
            set;
        }


    }

    public class ChViewProductsCustomersByCallMap : ClassMap<ChViewProductsCustomersByCall>
    {
        public ChViewProductsCustomersByCallMap()
        {
            Table("CH_VIEW_PRODUCTS_CUSTOMERS_BY_CALL");
            LazyLoad();
            // ReadOnly keeps NHibernate from flushing changes to loaded rows. The view's Id column
            // is the only thing that separates rows within a session.
            ReadOnly();
            Id(x => x.Id).Column("Id").GeneratedBy.Guid();
            Map(x => x.LastName).Column("LastName");
            Map(x => x.Location).Column("Location");
            Map(x => x.ProductName).Column("ProductName");
            Map(x => x.VersionNumber).Column("VersionNumber");
            Map(x => x.ReasonName).Column("ReasonName");
        }
    }
}
