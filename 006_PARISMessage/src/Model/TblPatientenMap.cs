/*
 * Maps the TblPatienten entity onto the quoted table tblPatienten through Fluent NHibernate,
 * giving each column its .NET type, SQL type, length and nullability. The whole mapping runs in
 * the constructor, which Fluent NHibernate calls when the configuration is built. Two foreign key
 * columns, FKeyUeberweiserID and FKeyPayerID, are mapped twice: once as writable integers and once
 * as read-only references that load the linked rows. Two child collections are loaded eagerly but
 * written only from their own side.
 */
using System;
using FluentNHibernate.Mapping;
using PARISMessage.Model;

namespace PARISMessage.Model {
    public class TblPatientenMap : ClassMap<TblPatienten> {
    public TblPatientenMap() {
    // The backticks make NHibernate quote the table name with the dialect's own quoting
    // characters, so it is sent exactly as written, case included.
    Table(@"`tblPatienten`");
    // Class-level lazy loading lets NHibernate return proxies instead of loaded rows, which
    // requires the entity's public members to be virtual.
    LazyLoad();
    // GeneratedBy.Assigned means NHibernate never creates PATID, so the caller must set it before
    // saving. Because of this, SaveOrUpdate cannot tell a new object from a stored one by its key
    // alone.
    Id(x => x.PATID, "PATID")
      .Column("PATID")
      .CustomType("Int32")
      .Access.Property()
      .CustomSqlType(@"int")
      .Not.Nullable()
      .Precision(10)
      .Unique()
      .GeneratedBy.Assigned();
    // PATID1 is one of the required columns, along with PATNachname and Changed; leaving any of
    // them null on a new object makes the insert fail.
    Map(x => x.PATID1 )
      .Column("PATID1")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Not.Nullable()
      .Length(80);
    Map(x => x.PATID1Trans )
      .Column("PATID1Trans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(25);
    Map(x => x.PATID2 )
      .Column("PATID2")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(255);
    Map(x => x.PATID2Trans )
      .Column("PATID2Trans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(25);
    Map(x => x.PATNachname )
      .Column("PATNachname")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Not.Nullable()
      .Length(150);
    Map(x => x.PATNachnameTrans )
      .Column("PATNachnameTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(55);
    Map(x => x.PATVorname )
      .Column("PATVorname")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(150);
    Map(x => x.PATVornameTrans )
      .Column("PATVornameTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(35);
    Map(x => x.PAT2Vorname )
      .Column("PAT2Vorname")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(150);
    Map(x => x.PAT2VornameTrans )
      .Column("PAT2VornameTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.PATGebName )
      .Column("PATGebName")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.PATGebNameTrans )
      .Column("PATGebNameTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(55);
    // PATGebDatum is a real datetime, while PATGebDatumTrans is a separate string of up to 30
    // characters; this mapping does nothing to keep the two in step.
    Map(x => x.PATGebDatum )
      .Column("PATGebDatum")
      .CustomType("DateTime")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"datetime");
    Map(x => x.PATGebDatumTrans )
      .Column("PATGebDatumTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.PATGeschlecht )
      .Column("PATGeschlecht")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(10);
    Map(x => x.PATGeschlechtTrans )
      .Column("PATGeschlechtTrans")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(2);
    Map(x => x.PATGroesse )
      .Column("PATGroesse")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    // SQL float with precision 53 is the double-precision type, matching the Double given for
    // PATGewicht.
    Map(x => x.PATGewicht )
      .Column("PATGewicht")
      .CustomType("Double")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"float")
      .Precision(53);
    Map(x => x.PATAddress )
      .Column("PATAddress")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(255);
    Map(x => x.PATZusatz )
      .Column("PATZusatz")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.PATSonstiges1 )
      .Column("PATSonstiges1")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(100);
    Map(x => x.PATSonstiges2 )
      .Column("PATSonstiges2")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(100);
    Map(x => x.PATDSStatus )
      .Column("PATDSStatus")
      .CustomType("Boolean")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"bit");
    Map(x => x.PATStatus )
      .Column("PATStatus")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.PATNeu )
      .Column("PATNeu")
      .CustomType("Boolean")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"bit");
    Map(x => x.PATSozVersNr )
      .Column("PATSozVersNr")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.PATRasse )
      .Column("PATRasse")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.FKeyKVID )
      .Column("FKeyKVID")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.FKeyAufenthaltsortID )
      .Column("FKeyAufenthaltsortID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.PATNationalitaet )
      .Column("PATNationalitaet")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(20);
    Map(x => x.TeachingCase )
      .Column("TeachingCase")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.FKeyPATID )
      .Column("FKeyPATID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    // Default("1") only sets the column default for generated schema. NHibernate still writes the
    // property's own value on every insert, so a new object stores whatever Changed holds.
    Map(x => x.Changed )
      .Column("Changed")
      .CustomType("Boolean")
      .Access.Property()
      .Generated.Never()
      .Default(@"1")
      .CustomSqlType(@"bit")
      .Not.Nullable();
    Map(x => x.KKasse )
      .Column("KKasse")
      .CustomType("Boolean")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"bit");
    Map(x => x.PATArbeitgeber )
      .Column("PATArbeitgeber")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(255);
    Map(x => x.VKDatum )
      .Column("VKDatum")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(10);
    Map(x => x.Datum )
      .Column("Datum")
      .CustomType("DateTime")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"datetime");
    Map(x => x.FKeyAllID )
      .Column("FKeyAllID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.FKeyRiskID )
      .Column("FKeyRiskID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.FKeyMedID )
      .Column("FKeyMedID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.Kasse )
      .Column("Kasse")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(255);
    Map(x => x.PATStatusZusatz )
      .Column("PATStatusZusatz")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(10);
    Map(x => x.KartenNr )
      .Column("KartenNr")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(20);
    Map(x => x.Phone )
      .Column("Phone")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(20);
    Map(x => x.Email )
      .Column("Email")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(30);
    Map(x => x.ZipCode )
      .Column("ZipCode")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(15);
    // Deleted is an int flag, not a bit, with a column default of 0; as with Changed, NHibernate
    // sends the property value rather than relying on that default.
    Map(x => x.Deleted )
      .Column("Deleted")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .Default(@"0")
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.PATStrasse )
      .Column("PATStrasse")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.PATWohnort )
      .Column("PATWohnort")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    Map(x => x.PATPLZ )
      .Column("PATPLZ")
      .CustomType("String")
      .Access.Property()
      .Generated.Never()
      .Length(50);
    // FKeyPayerID and FKeyUeberweiserID are the writable copies of the two foreign keys. Setting
    // them is how the payer and referrer links get saved, because the references below never write
    // these columns.
    Map(x => x.FKeyPayerID )
      .Column("FKeyPayerID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    Map(x => x.FKeyUeberweiserID )
      .Column("FKeyUeberweiserID")
      .CustomType("Int32")
      .Access.Property()
      .Generated.Never()
      .CustomSqlType(@"int")
      .Precision(10);
    // DefaultReferrer reads the row named by FKeyUeberweiserID. Not.Insert and Not.Update stop
    // NHibernate writing that column a second time, which it would otherwise reject as a repeated
    // column. The reference is fetched together with the owner, a key with no matching row gives
    // null instead of an exception, and refreshing the owner refreshes it too. Assigning another
    // object here writes nothing; after FKeyUeberweiserID is changed, the reference keeps the old
    // row until the entity is refreshed or reloaded.
    References(x => x.DefaultReferrer )
      .Column("FKeyUeberweiserID")
      .Not.LazyLoad()
      .Nullable()
      .Not.Update()
      .NotFound.Ignore()
      .Cascade.Refresh()
      .Not.Insert();
    // DefaultPayer follows the same read-only pattern over FKeyPayerID.
    References(x => x.DefaultPayer )
      .Column("FKeyPayerID")
      .Not.LazyLoad()
      .Nullable()
      .Not.Update()
      .NotFound.Ignore()
      .Cascade.Refresh()
      .Not.Insert();
    // Invitations are the rows whose FK_PatientID holds this entity's key. Inverse leaves that
    // column to the child side, so adding to this set alone writes nothing. Cascade.None means
    // children are saved and deleted on their own. The set is filled whenever the owner loads, and
    // members that compare equal appear only once.
    HasMany(x => x.Invitations )
      .Access.Property()
      .AsSet()
      .Cascade.None()
      .Not.LazyLoad()
      .Inverse().Generic().KeyColumns.Add("FK_PatientID", mapping => mapping.Name("FK_PatientID").Nullable());
    // ScheduledFor works the same way, keyed by the child table's FKeyPATID column, which is
    // separate from the FKeyPATID property mapped above.
    HasMany(x => x.ScheduledFor )
      .Access.Property()
      .AsSet()
      .Cascade.None()
      .Not.LazyLoad()
      .Inverse().Generic().KeyColumns.Add("FKeyPATID", mapping => mapping.Name("FKeyPATID").Nullable());
    // PolicyGroup and PolicyNumber rely on conventions: the column takes the property name and the
    // type is inferred, with no length or nullability set.
    Map(x => x.PolicyGroup);
    Map(x => x.PolicyNumber);

    }
}
}
