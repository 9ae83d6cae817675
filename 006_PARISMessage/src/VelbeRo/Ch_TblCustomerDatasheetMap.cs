/*
 * Maps Ch_TblCustomerDatasheet onto CH_TBL_CUSTOMER_DATASHEET as a lazily proxied, writable class,
 * each property reading the column of the same name.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblCustomerDatasheetMap : ClassMap<Ch_TblCustomerDatasheet>
    {
        public Ch_TblCustomerDatasheetMap()
        {
            this.Table(@"CH_TBL_CUSTOMER_DATASHEET");
            LazyLoad();

            // CustomerDataSheetID comes from the database identity column and is filled in after
            // NHibernate inserts the row.
            Id(x => x.CustomerDataSheetID).GeneratedBy.Identity().Column("CustomerDataSheetID");
            // FK_CustomerID is mapped as a plain integer, not as a reference, so loading a sheet
            // does not load its customer and nothing in this mapping checks that the customer
            // exists.
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.Xraytype).Column("Xraytype");
            Map(x => x.Xraymake).Column("Xraymake");
            Map(x => x.DeviceType).Column("DeviceType");
            Map(x => x.Devicemake).Column("Devicemake");
            Map(x => x.PMS).Column("PMS");
            Map(x => x.Imagecapturesw).Column("Imagecapturesw");
            Map(x => x.Othersw).Column("Othersw");
            Map(x => x.Pacs).Column("Pacs");
            Map(x => x.Generator).Column("Generator");
            Map(x => x.OtherGenerator).Column("OtherGenerator");
            Map(x => x.ConstancyTest).Column("ConstancyTest");
            Map(x => x.Technician).Column("Technician");
            Map(x => x.FirstCall).Column("FirstCall");
            Map(x => x.SecondCall).Column("SecondCall");
            Map(x => x.InfoSent).Column("InfoSent");
            Map(x => x.InfoSentDate).Column("InfoSentDate");
            Map(x => x.Demo).Column("Demo");
            Map(x => x.OfferNumber).Column("OfferNumber");
            Map(x => x.Offer).Column("Offer");
            Map(x => x.Comments).Column("Comments");
            Map(x => x.Speciality).Column("Speciality");
            Map(x => x.IsVETManager).Column("IsVETManager");
        }
    }
}
