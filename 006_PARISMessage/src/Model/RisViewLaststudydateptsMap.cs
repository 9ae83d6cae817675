/*
 * Maps RisViewLaststudydatepts onto RIS_View_LastStudyDatePts with Fluent NHibernate as a
 * read-only class keyed by PATID. Nearly all properties map one-to-one onto columns of the same
 * name, and only a few are declared not-null. Two non-cascading inverse sets, Invitations and
 * ScheduledFor, pull in rows of other entities through their foreign key columns when they are
 * first read.
 */
using System;
using PARISMessage.Model;
using FluentNHibernate.Mapping;
using System.Linq.Expressions;
 
 
 namespace PARISMessage.Model
{
 	public class RisViewLaststudydateptsMap : ClassMap<RisViewLaststudydatepts>
	{
	    public RisViewLaststudydateptsMap()
		{
			Table ("RIS_View_LastStudyDatePts");
			LazyLoad();
			// ReadOnly makes the class immutable for NHibernate, so changes made to loaded
			// instances are not flushed back to these rows.
			ReadOnly();
			// Assigned means NHibernate never creates PATID; every key comes from the row itself
			// or from the caller.
			Id(x => x.PATID).Column("PATID").Not.Nullable().GeneratedBy.Assigned();
			Map(x => x.PATID1).Column("PATID1").Not.Nullable();
			Map(x => x.PATID1Trans).Column("PATID1Trans");
			Map(x => x.PATID2).Column("PATID2");
			Map(x => x.PATID2Trans).Column("PATID2Trans");
			Map(x => x.PATNachname).Column("PATNachname").Not.Nullable();
			Map(x => x.PATNachnameTrans).Column("PATNachnameTrans");
			Map(x => x.PATVorname).Column("PATVorname");
			Map(x => x.PATVornameTrans).Column("PATVornameTrans");
			Map(x => x.PAT2Vorname).Column("PAT2Vorname");
			Map(x => x.PAT2VornameTrans).Column("PAT2VornameTrans");
			Map(x => x.PATGebName).Column("PATGebName");
			Map(x => x.PATGebNameTrans).Column("PATGebNameTrans");
			Map(x => x.PATGebDatum).Column("PATGebDatum");
			Map(x => x.PATGebDatumTrans).Column("PATGebDatumTrans");
			Map(x => x.PATGeschlecht).Column("PATGeschlecht");
			Map(x => x.PATGeschlechtTrans).Column("PATGeschlechtTrans");
			Map(x => x.PATGroesse).Column("PATGroesse");
			Map(x => x.PATGewicht).Column("PATGewicht");
			Map(x => x.PATStrasse).Column("PATStrasse");
			Map(x => x.PATZusatz).Column("PATZusatz");
			Map(x => x.PATPLZ).Column("PATPLZ");
			Map(x => x.PATWohnort).Column("PATWohnort");
			Map(x => x.PATSonstiges1).Column("PATSonstiges1");
			Map(x => x.PATSonstiges2).Column("PATSonstiges2");
			Map(x => x.PATDSStatus).Column("PATDSStatus");
			Map(x => x.PATStatus).Column("PATStatus");
			Map(x => x.PATNeu).Column("PATNeu");
			Map(x => x.PATSozVersNr).Column("PATSozVersNr");
			Map(x => x.PATRasse).Column("PATRasse");
			Map(x => x.FKeyKVID).Column("FKeyKVID");
			Map(x => x.FKeyAufenthaltsortID).Column("FKeyAufenthaltsortID");
			Map(x => x.PATNationalitaet).Column("PATNationalitaet");
			Map(x => x.TeachingCase).Column("TeachingCase");
			Map(x => x.FKeyPATID).Column("FKeyPATID");
			Map(x => x.Changed).Column("Changed").Not.Nullable();
			Map(x => x.KKasse).Column("KKasse");
			Map(x => x.PATArbeitgeber).Column("PATArbeitgeber");
			Map(x => x.VKDatum).Column("VKDatum");
			Map(x => x.Datum).Column("Datum");
			Map(x => x.FKeyAllID).Column("FKeyAllID");
			Map(x => x.FKeyRiskID).Column("FKeyRiskID");
			Map(x => x.FKeyMedID).Column("FKeyMedID");
			Map(x => x.Kasse).Column("Kasse");
			Map(x => x.PATStatusZusatz).Column("PATStatusZusatz");
			Map(x => x.KartenNr).Column("KartenNr");
			Map(x => x.Email).Column("Email");
			Map(x => x.ZipCode).Column("ZipCode");
			Map(x => x.Deleted).Column("Deleted");
			Map(x => x.Phone).Column("Phone");
			Map(x => x.PATAddress).Column("PATAddress");
			Map(x => x.LastStudyDate).Column("LastStudyDate");
			Map(x => x.FKeyPayerID).Column("FKeyPayerID");
			Map(x => x.FKeyUeberweiserID).Column("FKeyUeberweiserID");
			Map(x => x.PolicyGroup).Column("PolicyGroup");
			Map(x => x.PolicyNumber).Column("PolicyNumber");

			// Invitations holds the child rows whose FK_PatientID carries this PATID. Inverse
			// leaves that key to the child side, and Cascade.None means that saving or deleting a
			// patient touches no invitation. AsSet drops duplicates, and LazyLoad defers the query
			// until first access, which needs the session to be open.
			HasMany(x => x.Invitations)
				.Access.Property()
				.AsSet()
				.LazyLoad()
				.Cascade.None()
				.Inverse()
				.Not.KeyNullable()
				.Generic().KeyColumns.Add("FK_PatientID", mapping => { mapping.Name("FK_PatientID").Nullable(); });

			// ScheduledFor is loaded the same way but is joined on the child's FKeyPATID column.
			HasMany(x => x.ScheduledFor)
				.Access.Property()
				.AsSet()
				.LazyLoad()
				.Cascade.None()
				.Inverse()
				.Not.KeyNullable()
				.Generic().KeyColumns.Add("FKeyPATID", mapping => { mapping.Name("FKeyPATID").Nullable(); });
		}
  	}
}
