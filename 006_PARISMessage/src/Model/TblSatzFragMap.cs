/*
 * Maps TblSatzFrag onto the quoted table tblSatzFrag with Fluent NHibernate.
 */
using System;
using FluentNHibernate.Mapping;
using PARISMessage.Model;

namespace PARISMessage.Model {
    public class TblSatzFragMap : ClassMap<TblSatzFrag> {
    public TblSatzFragMap() {
    Table(@"`tblSatzFrag`");
    LazyLoad();
    // FragID uses an assigned key, so the caller must supply it before saving; Fragment holds up
    // to 255 characters.
    Id(x => x.FragID, "FragID")
      .Column("FragID")
      .CustomType("Int32")
      .Access.Property()
      .CustomSqlType(@"int")
      .Not.Nullable()
      .Precision(10).GeneratedBy.Assigned();
    Map(x => x.Fragment )
      .Column("Fragment")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(255);

    }
}
}
