/*
 * Maps TblRadiologist onto the quoted table tblRadiologist with Fluent NHibernate, giving each
 * property its column, type and length.
 */
using System;
using FluentNHibernate.Mapping;
using PARISMessage.Model;

namespace PARISMessage.Model {
    public class TblRadiologistMap : ClassMap<TblRadiologist> {
    public TblRadiologistMap() {
    Table(@"`tblRadiologist`");
    LazyLoad();
    // Identity leaves RadID to the database. NHibernate runs the insert as soon as the object is
    // saved, rather than waiting for a flush, so it can read the new key back into RadID.
    Id(x => x.RadID, "RadID")
      .Column("RadID")
      .CustomType("Int32")
      .Access.Property()
      .CustomSqlType(@"int")
      .Not.Nullable()
      .Precision(10).GeneratedBy.Identity();
    // Radiologist is the only required column besides the key and holds up to 80 characters.
    Map(x => x.Radiologist )
      .Column("Radiologist")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Not.Nullable()
      .Length(80);
    Map(x => x.RadPhone )
      .Column("RadPhone")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.RadFax )
      .Column("RadFax")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.RadEmail )
      .Column("RadEmail")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.RadStreet )
      .Column("RadStreet")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.RadCity )
      .Column("RadCity")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.RadZip )
      .Column("RadZip")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.FKeyUserID )
      .Column("FKeyUserID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    // The property FKeyUserIDOLD is stored in the column FKeyUserID_OLD, so renaming either one
    // means changing this Column call.
    Map(x => x.FKeyUserIDOLD )
      .Column("FKeyUserID_OLD")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);

    }
}
}
