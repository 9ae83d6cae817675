/*
 * Holds one study row and maps it onto tblStudies, adding derived views over its related rows.
 * Scalar foreign-key properties write the columns that the object references and collections also
 * read, and those references and sets load eagerly with the study. WorklistItems, FullArchivePath
 * and FullMirrorArchivePath compute strings from the loaded references. StudyStatus and
 * FKeyStatusIDInternal are alternate ways to read and write FKeyStatusID, which the map stores in
 * column FKeyStatusID2.
 */
using FluentNHibernate.Mapping;
using PARISMessage.Model.Abstract;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace PARISMessage.Model
{
	[Serializable]
	public class TblStudies : EntityBaseAbstract
	{
		/// <summary>
		/// NHibernate writes each mapped property on insert, so these values, not the column
		/// defaults, reach a new row. KeyStudy, SOPClassUID, SiteMirrored, SendAET and Closed are
		/// set to the same values as their column defaults in the map.
		/// </summary>
		public TblStudies() 
		{
			KeyStudy = false;
			SOPClassUID = "1.2.840.10008.5.1.4.1.1.2";
			Changed = true;
			SiteMirrored = false;
			SendAET = "Unknown";
			Dep = 0;
			Closed = false;
			ReqReporting = 0;
		}

		public virtual int StudyID { get; set; }
		public virtual int FKeyPATID { get; set; }
		public virtual int? FKeyArchiveID1 { get; set; }
		public virtual string StudyDirectory1 { get; set; }
		public virtual int? FKeyDevTypeID1 { get; set; }
		public virtual int? FKeyDevNameID1 { get; set; }
		public virtual int? FKeyArchiveID2 { get; set; }
		public virtual string StudyDirectory2 { get; set; }
		public virtual int? FKeyDevTypeID2 { get; set; }
		public virtual int? FKeyDevNameID2 { get; set; }
		public virtual DateTime? StudyDate { get; set; }
		public virtual DateTime? StudyTime { get; set; }
		public virtual int? FKeyBodypartID { get; set; }
		public virtual int? FKeyUeberweiserID { get; set; }
		public virtual int? FKeyModID { get; set; }
		public virtual int? FKeyAccessionID { get; set; }
		/// <summary>
		/// The map stores this in column FKeyStatusID2, while VarioStatusID is the one mapped to
		/// the column named FKeyStatusID.
		/// </summary>
		public virtual int? FKeyStatusID { get; set; }
		public virtual bool KeyStudy { get; set; }
		public virtual string StudyDescription { get; set; }
		public virtual string StudyUID { get; set; }
		public virtual int? StudyNr { get; set; }
		public virtual string SOPClassUID { get; set; }
		public virtual string SOPInstanceUID { get; set; }
		public virtual bool Changed { get; set; }
		public virtual string StudyExamCode { get; set; }
		public virtual bool SiteMirrored { get; set; }
		public virtual string SendAET { get; set; }
		public virtual int? FKeyRep1ID { get; set; }
		public virtual int? FKeyRep2ID { get; set; }
		public virtual int? FKeyRep3ID { get; set; }
		public virtual string Department { get; set; }
		public virtual int? HosPriv { get; set; }
		public virtual int? OfficeHrs { get; set; }
		public virtual int? InOut { get; set; }
		public virtual DateTime? RegisterDateTime { get; set; }
		public virtual int? Dep { get; set; }
		public virtual bool? Closed { get; set; }
		public virtual string LockedBy { get; set; }
		public virtual byte? ReqReporting { get; set; }
		public virtual DateTime? DateClosed { get; set; }
		/// <summary>
		/// The object-valued properties below are filled from the shared key columns, and assigning
		/// them does not change any column.
		/// </summary>
		public virtual TblAccessions Accession { get; set; }
		public virtual string AccessionNumber { get; set; }
		public virtual string PatientType { get; set; }
		public virtual byte? Comparison { get; set; }
		public virtual byte? Statim { get; set; }
		public virtual int? ClosedByUserID { get; set; }
		public virtual byte? HasImages { get; set; }
		public virtual string AdditionalField1 { get; set; }
		public virtual string AdditionalField2 { get; set; }
		public virtual bool? IsNewMessage { get; set; }
		public virtual int? VarioStatusID { get; set; }
		public virtual bool? Success { get; set; }
		public virtual TblPatienten Patient { get; set; }
		public virtual TblModalities Modality { get; set; }
		public virtual ISet<TblDocuments> Documents { get; set; }
		public virtual ISet<TblTermine> Worklist { get; set; }
		public virtual TblDicomAETs SendAETName { get; set; }
		public virtual TblArchivePathes ArchivePath { get; set; }
		public virtual TblUeberweiser Referrer { get; set; }
		public virtual TblBodyparts BodyPart { get; set; }

		/// <summary>
		/// Joins the ModalityLocation of each worklist entry's AET, in the set's enumeration order,
		/// separated by ", ". An entry without an AET contributes a placeholder. For example, "CT1"
		/// plus an entry with no AET gives "CT1, &lt;!AET not set!&gt;". A null or empty Worklist
		/// gives "".
		/// </summary>
		public virtual string WorklistItems
		{
			get
			{
				string locations = "";
				if (Worklist != null)
				{
					foreach (TblTermine entry in Worklist)
					{
						locations += (entry.AET != null ? entry.AET.ModalityLocation : "<!AET not set!>")+", ";
					}
				}
				// TrimEnd removes every trailing comma and space character, not just the last
				// separator, so a location that itself ends in one of them is shortened too.
				return locations.TrimEnd(", ".ToCharArray());
			}
			// Assignments are discarded, and the value is always recomputed from Worklist.
			set { }
		}

		/// <summary>
		/// Returns the boxed StudyID as the key for the base class.
		/// </summary>
		public override object GetTheKey() { return StudyID; }


 		/// <summary>
 		/// Exposes FKeyStatusID as a Status value, with null read as Status.Null. For example, 3
 		/// reads as (Status)3 even if no member has that value, and writing Status.Null clears the
 		/// column to null.
 		/// </summary>
 		public virtual Status StudyStatus
		{
			get
			{
				return FKeyStatusID != null ? (Status)FKeyStatusID.Value : Status.Null;
			}
			set
			{
				if (value == Status.Null)
				{
					FKeyStatusID = null;
				}
				else
				{
					FKeyStatusID = (int)value;
				}
			}
		}
 
		/// <summary>
		/// Writes FKeyStatusID, except that 2 is only accepted while the current value is below 2.
		/// For example, with the current value at 1, setting 2 stores 2. With the current value at
		/// 5, setting 2 is ignored. With the current value null, the lifted comparison is false, so
		/// setting 2 is ignored too. Any value other than 2 is always stored.
		/// </summary>
		public virtual int? FKeyStatusIDInternal
		{
			get{return FKeyStatusID;}
			set{
				if (value == 2 && !(FKeyStatusID < 2))
					return;

				FKeyStatusID = value;
			}
		}


		/// <summary>
		/// Prefers the archive's local path, then its UNC path, and appends StudyDirectory1. For
		/// example, "D:\Archive" and "S123" give "D:\Archive\S123". A missing ArchivePath, or one
		/// with both paths empty, gives null.
		/// </summary>
		public virtual string FullArchivePath
		{
			get
			{
				if (ArchivePath==null)
					return null;

				// Path.Combine rejects a null StudyDirectory1, and returns StudyDirectory1 alone
				// if it is rooted.
				if (!string.IsNullOrEmpty(ArchivePath.ArchivePath))
					return System.IO.Path.Combine(ArchivePath.ArchivePath, StudyDirectory1);
				if (!string.IsNullOrEmpty(ArchivePath.ArchiveUNC))
					return System.IO.Path.Combine(ArchivePath.ArchiveUNC, StudyDirectory1);
				
				return null;
			}
			set {  }
		}

		/// <summary>
		/// Follows the same order as FullArchivePath, using the archive's mirror path and then its
		/// mirror UNC path.
		/// </summary>
		public virtual string FullMirrorArchivePath
		{
			get
			{
				if (ArchivePath == null)
					return null;

				if (!string.IsNullOrEmpty(ArchivePath.MirrorPath))
					return System.IO.Path.Combine(ArchivePath.MirrorPath, StudyDirectory1);
				if (!string.IsNullOrEmpty(ArchivePath.MirrorUNC))
					return System.IO.Path.Combine(ArchivePath.MirrorUNC, StudyDirectory1);

				return null;
			}
			set { }
		}
	}

	/// <summary>
	/// The Fluent NHibernate map for TblStudies. Scalar properties own every written column. The
	/// references and sets are read-only views over the same columns and are fetched together with
	/// the study.
	/// </summary>
	public class TblStudiesMap : ClassMap<TblStudies>
	{
		public TblStudiesMap()
		{
			Table("tblStudies");
			LazyLoad();
			// StudyID is assigned, so the caller must supply a unique value before saving.
			Id(x => x.StudyID).Column("StudyID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
			Map(x => x.FKeyPATID).Column("FKeyPATID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Not.Nullable().Precision(10);
			Map(x => x.FKeyArchiveID1).Column("FKeyArchiveID1").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.StudyDirectory1).Column("StudyDirectory1").CustomType("String").Access.Property().Generated.Never().Length(50);
			Map(x => x.FKeyDevTypeID1).Column("FKeyDevTypeID1").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyDevNameID1).Column("FKeyDevNameID1").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyArchiveID2).Column("FKeyArchiveID2").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.StudyDirectory2).Column("StudyDirectory2").CustomType("String").Access.Property().Generated.Never().Length(20);
			Map(x => x.FKeyDevTypeID2).Column("FKeyDevTypeID2").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyDevNameID2).Column("FKeyDevNameID2").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.StudyDate).Column("StudyDate").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			Map(x => x.StudyTime).Column("StudyTime").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			Map(x => x.FKeyBodypartID).Column("FKeyBodypartID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyUeberweiserID).Column("FKeyUeberweiserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyModID).Column("FKeyModID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.FKeyAccessionID).Column("FKeyAccessionID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			// The property and column names cross here: FKeyStatusID is stored in FKeyStatusID2,
			// and VarioStatusID is stored in column FKeyStatusID.
			Map(x => x.FKeyStatusID).Column("FKeyStatusID2").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.KeyStudy).Column("KeyStudy").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit").Not.Nullable();
			Map(x => x.StudyDescription).Column("StudyDescription").CustomType("String").Access.Property().Generated.Never().Length(255);
			Map(x => x.StudyUID).Column("StudyUID").CustomType("String").Access.Property().Generated.Never().Not.Nullable().Length(100);
			Map(x => x.StudyNr).Column("StudyNr").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			// The default is written as a raw SQL literal, so string defaults carry their own
			// single quotes.
			Map(x => x.SOPClassUID).Column("SOPClassUID").CustomType("String").Access.Property().Generated.Never().Default("'1.2.840.10008.5.1.4.1.1.2'").Not.Nullable().Length(80);
			Map(x => x.SOPInstanceUID).Column("SOPInstanceUID").CustomType("String").Access.Property().Generated.Never().Length(80);
			Map(x => x.IsNewMessage).Column("IsNewMessage").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit").Nullable();
			Map(x => x.StudyExamCode).Column("StudyExamCode").CustomType("String").Access.Property().Generated.Never().Length(255);
			Map(x => x.SiteMirrored).Column("SiteMirrored").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit").Not.Nullable();
			Map(x => x.SendAET).Column("SendAET").CustomType("String").Access.Property().Generated.Never().Default("'Unknown'").Not.Nullable().Length(100);
			Map(x => x.FKeyRep1ID).Column("FKeyRep1ID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.Department).Column("Department").CustomType("String").Access.Property().Generated.Never().Length(20);
			Map(x => x.HosPriv).Column("Hos_Priv").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.OfficeHrs).Column("Office_Hrs").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.InOut).Column("In_Out").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.RegisterDateTime).Column("RegisterDateTime").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			Map(x => x.Closed).Column("Closed").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit");
			Map(x => x.AccessionNumber).Column("AccessionNumber").CustomType("String").Access.Property().Generated.Never().Length(50);
			Map(x => x.PatientType).Column("PatientType").CustomType("String").Access.Property().Generated.Never().Length(3);
			Map(x => x.Statim).Column("Statim").CustomType("Byte").Access.Property().Generated.Never().CustomSqlType("tinyint").Precision(3);
			Map(x => x.VarioStatusID).Column("FKeyStatusID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
			Map(x => x.AdditionalField1).Column("AdditionalField1").CustomType("String").Access.Property().Generated.Never().Length(255);
			Map(x => x.AdditionalField2).Column("AdditionalField2").CustomType("String").Access.Property().Generated.Never().Length(255);
			Map(x => x.Success).Column("Success").CustomType("Boolean").Access.Property().Generated.Never().CustomSqlType("bit");
			// The Ver timestamp is set by the database and read back after each insert and update,
			// so RowVersion reflects the stored row.
			OptimisticLock.None().Version(x => x.RowVersion).Generated.Always().Column("Ver").CustomType("BinaryBlob").CustomSqlType("timestamp");
			// These references share their columns with scalar properties. Not.Insert and Not.Update let only
			// the scalar write the column, which avoids a duplicate column on insert and update.
			References(x => x.Patient).Column("FKeyPATID").Not.LazyLoad().Not.Update().Not.Insert().Nullable();
			// NotFound.Ignore leaves the reference null when no matching row exists, rather than
			// failing the load.
			References(x => x.Modality).Column("FKeyModID").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
			References(x => x.Referrer).Column("FKeyUeberweiserID").Not.LazyLoad().Nullable().Not.Update().Not.Insert().NotFound.Ignore();
			// Joins on the SendAET text against TblDicomAETs.AET instead of a numeric key.
			// Changing the AET text therefore changes which row is found.
			References(x => x.SendAETName).Column("SendAET").PropertyRef("AET").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
			References(x => x.ArchivePath).Column("FKeyArchiveID1").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
			References(x => x.Accession).Column("FKeyAccessionID").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
			References(x => x.BodyPart).Column("FKeyBodypartID").Not.LazyLoad().Not.Update().Not.Insert().Nullable().NotFound.Ignore();
			// Worklist rows are linked by their StudyInstanceUID column matching this study's
			// StudyUID. Inverse means the worklist side owns that link, and Cascade.None means
			// saving a study does not save its entries.
			HasMany(x => x.Worklist).LazyLoad().Cascade.None()
				.KeyColumns.Add("StudyInstanceUID", mapping => { mapping.Name("StudyInstanceUID").Nullable(); })
				.Access.Property().AsSet().Not.LazyLoad().Inverse().Generic().PropertyRef("StudyUID");
			// Documents are linked by their FKeyStudyID column, and, as with Worklist, the
			// document side owns the key and nothing cascades.
			HasMany(x => x.Documents).LazyLoad().Cascade.None()
				.KeyColumns.Add("FKeyStudyID", mapping => { mapping.Name("FKeyStudyID").Nullable(); })
				.Access.Property().AsSet().Not.LazyLoad().Inverse().Generic();
		}
	}
}
