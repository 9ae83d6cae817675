/*
 * Maps TblRisk onto the quoted table tblRisk with Fluent NHibernate.
 */
using System;
using FluentNHibernate.Mapping;
using PARISMessage.Model;

namespace PARISMessage.Model {
    public class TblRiskMap : ClassMap<TblRisk> {
    public TblRiskMap() {
    Table(@"`tblRisk`");
    LazyLoad();
    // Assigned keys are never generated, so the caller must set RiskID before the object is saved.
    Id(x => x.RiskID, "RiskID")
      .Column("RiskID")
      .CustomType("Int32")
      .Access.Property()
      .CustomSqlType(@"int")
      .Not.Nullable()
      .Precision(10).GeneratedBy.Assigned();
    Map(x => x.RisikoName )
      .Column("RisikoName")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(80);

    }
}
}
