/*
 * Maps RisGetreadcases onto the RIS_GetReadCases table with FluentNHibernate, keyed by DocID.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    public class RisGetreadcasesMap : ClassMap<RisGetreadcases>
    {
        public RisGetreadcasesMap()
        {
            Table("RIS_GetReadCases");
            // Lazy loading lets NHibernate return proxies, which requires the entity's members to
            // be virtual, as they are.
            LazyLoad();
            Id(x => x.DocID);
            Map(x => x.RepDate).Column("RepDate");
            Map(x => x.ImagingSite).Column("ImagingSite");
            // ForCount has no column mapping.
            Map(x => x.BillingType).Column("BillingType");
        }
    }
}
