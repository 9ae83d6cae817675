/*
 * Maps the entity ChViewProductsCustomers onto CH_VIEW_PRODUCTS_CUSTOMERS for NHibernate as a
 * lazily proxied, read-only class whose property names match their column names one for one.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class ChViewProductsCustomersMap : ClassMap<ChViewProductsCustomers>
    {
        public ChViewProductsCustomersMap()
        {
            this.Table(@"CH_VIEW_PRODUCTS_CUSTOMERS");
            LazyLoad();

            ReadOnly();

            // GeneratedBy.Guid has NHibernate create the key value itself instead of taking it
            // from the caller or the database.
            Id(x => x.Id).Column("Id").GeneratedBy.Guid();
            Map(x => x.ProductName).Column("ProductName");
            Map(x => x.VersionNumber).Column("VersionNumber");
            Map(x => x.NumberOfLicences).Column("NumberOfLicences");
            Map(x => x.CusrtomerWS_id).Column("CusrtomerWS_id");
            Map(x => x.LastName).Column("LastName");
            Map(x => x.Location).Column("Location");
            Map(x => x.ProductVersion).Column("ProductVersion");
        }
    }
}
