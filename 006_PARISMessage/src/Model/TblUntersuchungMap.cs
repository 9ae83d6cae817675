/*
 * Maps TblUntersuchung to table tblUntersuchung, naming an explicit NHibernate type for every
 * column. The key, UntID, is assigned by the application, so it must be set before a save. Every
 * other column is marked Generated.Never, so NHibernate never reads it back from the database
 * after an insert or update. String columns declare lengths from 10 to 255; dates map to SQL
 * datetime, flags to bit, and numbers to int.
 */
using System;

namespace PARISMessage.Model
{
    public class TblUntersuchungMap : FluentNHibernate.Mapping.ClassMap<TblUntersuchung>
    {
		public TblUntersuchungMap()
		{
			this.Table("tblUntersuchung");
			this.LazyLoad();
			// NHibernate will not fetch a key for UntID, and with an assigned id it cannot tell a
			// new object from a stored one by the id alone.
			this.Id(x => x.UntID).Column("UntID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			// FKeyPATID1 is a plain int column, not a many-to-one association, so loading a row
			// never loads the related record.
			this.Map(x => x.FKeyPATID1).Column("FKeyPATID1").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			// SQL datetime has coarser precision than DateTime, so stored times may come back
			// slightly rounded.
			this.Map(x => x.LTetanus).Column("LTetanus").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			// Unlike the int, date and bit columns, string columns give only a length and leave
			// the SQL type to the dialect.
			this.Map(x => x.VUnters).Column("VUnters").CustomType("String").Access.Property().Generated.Never().Length(255);
			this.Map(x => x.VUntersDatum).Column("VUntersDatum").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			// AbgBehand and Unters are bit columns read as Boolean.
			this.Map(x => x.AbgBehand).Column("AbgBehand").CustomType("Boolean").Access.Property().Generated.Never().CustomSqlType("bit");
			this.Map(x => x.AbgBehandlDatum).Column("AbgBehandlDatum").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			this.Map(x => x.Bemerkungen).Column("Bemerkungen").CustomType("String").Access.Property().Generated.Never().Length(255);
			this.Map(x => x.BemerkDatum).Column("BemerkDatum").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			this.Map(x => x.UntBodypart).Column("UntBodypart").CustomType("String").Access.Property().Generated.Never().Length(255);
			this.Map(x => x.Unters).Column("Unters").CustomType("Boolean").Access.Property().Generated.Never().CustomSqlType("bit");
			this.Map(x => x.UntMod).Column("UntMod").CustomType("String").Access.Property().Generated.Never().Length(20);
			this.Map(x => x.UntAllergie).Column("UntAllergie").CustomType("String").Access.Property().Generated.Never().Length(80);
			this.Map(x => x.UntRisiko).Column("UntRisiko").CustomType("String").Access.Property().Generated.Never().Length(80);
			this.Map(x => x.UntMed).Column("UntMed").CustomType("String").Access.Property().Generated.Never().Length(80);
			// MedStck is the only int column other than the key and FKeyPATID1.
			this.Map(x => x.MedStck).Column("MedStck").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			this.Map(x => x.MedWann).Column("MedWann").CustomType("String").Access.Property().Generated.Never().Length(80);
			// FKDiagID is text of up to 10 characters, not an int, so its values compare and sort
			// as strings.
			this.Map(x => x.FKDiagID).Column("FKDiagID").CustomType("String").Access.Property().Generated.Never().Length(10);
			this.Map(x => x.DiagSeite).Column("DiagSeite").CustomType("String").Access.Property().Generated.Never().Length(10);
			this.Map(x => x.DiagSicher).Column("DiagSicher").CustomType("String").Access.Property().Generated.Never().Length(10);
			this.Map(x => x.DiagFrei).Column("DiagFrei").CustomType("String").Access.Property().Generated.Never().Length(255);
		}
	}
}
