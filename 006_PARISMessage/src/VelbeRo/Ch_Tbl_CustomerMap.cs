/*
 * Maps Ch_Tbl_Customer onto ch_tbl_customer: a caller-assigned integer key, contact and address
 * strings, status, type and practice keys, and an eagerly loaded Praxis reference read through
 * FK_PraxisID. The earlier string columns declare a custom type and length, which NHibernate uses
 * for generated schema, while the later ones keep the defaults.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_Tbl_CustomerMap : ClassMap<Ch_Tbl_Customer>
    {
        public Ch_Tbl_CustomerMap()
        {
            this.Table(@"ch_tbl_customer");
            LazyLoad();

            // GeneratedBy.Assigned means NHibernate never creates the key, so CustomerID must be
            // set before a new customer is saved; CustomSqlType and Precision only shape generated
            // schema.
            Id(x => x.CustomerID).Column("CustomerID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Assigned();
            Map(x => x.FirstName).Column("FirstName").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.LastName).Column("LastName").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Location).Column("Location").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Phone).Column("Phone").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.KeyWords).Column("KeyWords").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.TimeZoneID).Column("TimeZoneID").CustomType("String").Access.Property().Generated.Never().Length(100);
            // Notes has no custom type and a length of int.MaxValue, so it is declared as
            // unbounded text instead of the 100 characters used by its neighbours.
            Map(x => x.Notes).Column("Notes").Length(int.MaxValue);
            Map(x => x.MobilePhone).Column("MobilePhone").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Street).Column("Street").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.ZipCode).Column("ZipCode").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Country).Column("Country").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.InstitutionName).Column("InstitutionName").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Fax).Column("Fax").CustomType("String").Access.Property().Generated.Never().Length(100);
            // HasContract is read and written as a Byte in a tinyint column, not as a bool.
            Map(x => x.HasContract).Column("HasContract").CustomType("Byte").Access.Property().Generated.Never().CustomSqlType("tinyint").Precision(3);
            Map(x => x.ServiceInfo).Column("ServiceInfo").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.PMS).Column("PMS").CustomType("String").Access.Property().Generated.Never().Length(100);
            // The property name FKUserGroupID differs in spelling from its column FK_UserGroupID.
            Map(x => x.FKUserGroupID).Column("FK_UserGroupID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            Map(x => x.WebSite).Column("WebSite").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.Title).Column("Title");
            Map(x => x.Email).Column("EMail");
            Map(x => x.MiddleName).Column("MiddleName");
            Map(x => x.FK_Status1ID).Column("FK_Status1ID");
            Map(x => x.FK_Status2ID).Column("FK_Status2ID");
            Map(x => x.FK_PraxisID).Column("FK_PraxisID");
            Map(x => x.FK_CustomerTypeID).Column("FK_CustomerTypeID");
            Map(x => x.InCallWorklist).Column("InCallWorklist");
            Map(x => x.Salutation).Column("Salutation");
            Map(x => x.ContactPerson).Column("ContactPerson");
            Map(x => x.Speciality).Column("Speciality");
            // Praxis is a second view of FK_PraxisID: Not.Insert and Not.Update leave writes to
            // the scalar mapping above, Not.LazyLoad loads the practice with each customer, and
            // NotFound.Ignore yields null instead of an error when no matching row exists.
            References(x => x.Praxis).Column("FK_PraxisID").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
        }
    }
}
