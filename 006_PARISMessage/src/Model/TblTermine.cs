/*
 * Defines the appointment entity and its Fluent NHibernate mapping to the tblTermine table.
 * TblTermine holds one appointment's columns, and TblTermineMap binds each property to a column
 * with its SQL type, length and nullability. Three unmapped "3" properties sit in front of pairs
 * of plain and Trans columns and route reads and writes through a transliterator when the static
 * IsDoTransliterate switch is on. The Patient, Study and AET references are loaded eagerly but are
 * read-only, so the foreign-key scalars are what get written. Location builds a display string
 * from the loaded Patient.
 */
using System;
using FluentNHibernate.Mapping;
using PARISMessage.Model.Abstract;

namespace PARISMessage.Model
{
    /// <summary>
    /// Every member is virtual because the map calls LazyLoad(), so NHibernate may hand out proxy
    /// subclasses that override these properties.
    /// </summary>
    [Serializable]
    public class TblTermine : EntityBaseAbstract
    {
        #region Constructor

        /// <summary>
        /// These defaults match the column defaults in TblTermineMap: Changed 1, TerminNotfall 0
        /// and Accepted 0. A new object therefore saves the same flags that a database-side insert
        /// would get.
        /// </summary>
        public TblTermine()
        {
            Changed = true; TerminNotfall = false;
            Accepted = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Generated by identity in the map, so it stays 0 on a new object until NHibernate inserts
        /// the row and reads the key back.
        /// </summary>
        public virtual int TerminID { get; set; }

        /// <summary>
        /// Patient Foreign
        /// </summary>
        public virtual int FKeyPATID { get; set; }

        /// <summary>
        /// AET Foreign
        /// </summary>
        public virtual int FKeyAETID { get; set; }

        /// <summary>
        /// Mapped as a non-nullable datetime, as is TerminZeit. An unset value stays
        /// DateTime.MinValue, so both must be set before saving.
        /// </summary>
        public virtual DateTime TerminDatum { get; set; }

        public virtual DateTime TerminZeit { get; set; }

        /// <summary>
        /// organe 
        /// </summary>
        public virtual string TerminBodypart { get; set; }

        public virtual string TerminSonstiges { get; set; }

        public virtual string TerminUeberweiser { get; set; }

        /// <summary>
        /// Referrer
        /// </summary>
        public virtual string ReferringPhysicianID { get; set; }

        public virtual string TerminUeberweiserTelefon { get; set; }

        /// <summary>
        /// Not nullable, with a column default of 1; the constructor sets it to true to match.
        /// </summary>
        public virtual bool Changed { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string AccessionNumber { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string PATSize { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string PATWeight { get; set; }

        /// <summary>
        /// Message specific:  
        /// </summary>
        public virtual string PATAddress { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string MedicalAlerts { get; set; }

        public virtual string ContrastAllergies { get; set; }

        public virtual string PregnancyStatus { get; set; }

        public virtual string StudyInstanceUID { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string RequestingPhysician { get; set; }

        public virtual string RequestingService { get; set; }

        public virtual string AdmissionID { get; set; }

        public virtual string SpecialNeeds { get; set; }

        public virtual string CurrentPatientLocation { get; set; }

        public virtual string PatientInstitutionResidence { get; set; }

        public virtual string PatientState { get; set; }

        public virtual string RequestedContrastAgent { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string PreMedication { get; set; }

        public virtual string RequestedProcedureID { get; set; }

        public virtual string RequestedProcedurePriority { get; set; }

        public virtual string RequestedProcedureDescription { get; set; }

        public virtual string ScheduledProcedureStepID { get; set; }

        public virtual string ScheduledPerformingPhysicianName { get; set; }

        public virtual string ScheduledProcedureStepDescription { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string RPCSCodeValue { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string RPCSCodingSchemeDesignator { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string RPCSCodeMeaning { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string SPCSCodeValue { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string SPCSCodingSchemeDesignator { get; set; }

        /// <summary>
        /// Message specific: 
        /// </summary>
        public virtual string SPCSCodeMeaning { get; set; }

        /// <summary>
        /// Nullable int, so an appointment without a stored duration loads as null rather than 0.
        /// </summary>
        public virtual int? TerminDauer { get; set; }

        public virtual string TerminStatus { get; set; }

        public virtual bool TerminNotfall { get; set; }

        public virtual string TerminExamCode { get; set; }

        public virtual string StudyDescription { get; set; }

        public virtual string Modality { get; set; }

        /// <summary>
        /// Nullable although the constructor sets false, because the Accepted column itself may
        /// hold NULL in existing rows.
        /// </summary>
        public virtual bool? Accepted { get; set; }

        public virtual int? FKProcID { get; set; }

        public virtual int? StepTerminID { get; set; }

        public virtual int? FKStatusID { get; set; }

        /// <summary>
        /// Nullable, unlike TerminDatum and TerminZeit, so rows without an end time load as null.
        /// </summary>
        public virtual DateTime? TerminZeitEnd { get; set; }

        /// <summary>
        /// Holds the internal form written by the TerminBodyPart3 setter. It is only filled while
        /// IsDoTransliterate is on, and stays untouched when TerminBodypart is set directly.
        /// </summary>
        public virtual string TerminBodypartTrans { get; set; }

        public virtual string StudyDescriptionTrans { get; set; }

        public virtual string ScheduledProcedureStepDescriptionTrans { get; set; }

        #endregion

        #region Get/Set Translit Properties

        /// <summary>
        /// Indicates if Transliteration should be done
        /// </summary>
        public static bool IsDoTransliterate = false;

        /// <summary>
        /// Not mapped, so NHibernate persists only TerminBodypart and TerminBodypartTrans; this
        /// property just decides which of the two to read or write.
        /// </summary>
        public virtual string TerminBodyPart3
        {
            get
            {
                // With the switch off, this behaves exactly like TerminBodypart, and any stored
                // Trans value is ignored.
                if (!IsDoTransliterate)
                    return TerminBodypart;

                // Prefers the stored internal form when one exists. Rows written while the switch
                // was off have no Trans value and fall through to the plain column.
                if(!string.IsNullOrEmpty(TerminBodypartTrans))
                {
                    var transliterator = Transliterator.
                                                 TransliteratorFactory.CreateTransliterator(string.Empty);
                    return transliterator.TransliterateFromInternal(TerminBodypartTrans);
                }

                // Fallback when the switch is on but TerminBodypartTrans is null or empty, such as
                // for rows saved with the switch off.
                return TerminBodypart;
            }
            set
            {
                // With the switch off, only the plain column changes. An older Trans value stays
                // in place and wins again on read once the switch is turned on.
                if (!IsDoTransliterate)
                    TerminBodypart = value;
                else
                {
                    // A transliterator is created on each set and on each read that uses the Trans
                    // column. Nothing is cached between calls.
                    var transliterator = Transliterator.
                        TransliteratorFactory.CreateTransliterator(string.Empty);
                    // Both columns come from the same input: the readable form goes into the
                    // 50-character TerminBodypart column, and the internal form goes into
                    // TerminBodypartTrans.
                    TerminBodypart = transliterator.TransliterateToReadable(value);
                    TerminBodypartTrans = transliterator.TransliterateToInternal(value);
                }
            }
        }

        /// <summary>
        /// Same read and write rules as TerminBodyPart3, applied to StudyDescription (mapped with
        /// length 100) and StudyDescriptionTrans.
        /// </summary>
        public virtual string StudyDescription3
        {
            get
            {
                if (!IsDoTransliterate)
                    return StudyDescription;

                if (!string.IsNullOrEmpty(StudyDescriptionTrans))
                {
                    var transliterator = Transliterator.
                           TransliteratorFactory.CreateTransliterator(string.Empty);
                    return transliterator.
                        TransliterateFromInternal(StudyDescriptionTrans);
                }

                return StudyDescription;
            }
            set
            {
                if (!IsDoTransliterate)
                    StudyDescription = value;
                else
                {
                    var transliterator = Transliterator.
                            TransliteratorFactory.CreateTransliterator(string.Empty);
                    StudyDescription =
                        transliterator.TransliterateToReadable(value);
                    StudyDescriptionTrans =
                        transliterator.TransliterateToInternal(value);
                }
            }
        }

        /// <summary>
        /// Same read and write rules as TerminBodyPart3, applied to
        /// ScheduledProcedureStepDescription (mapped with length 64) and
        /// ScheduledProcedureStepDescriptionTrans.
        /// </summary>
        public virtual string ScheduledProcedureStepDescription3
        {
            get
            {
                if (!IsDoTransliterate)
                    return ScheduledProcedureStepDescription;

                if (!string.IsNullOrEmpty(ScheduledProcedureStepDescriptionTrans))
                {
                    var transliterator = Transliterator.
                           TransliteratorFactory.CreateTransliterator(string.Empty);
                    return transliterator.
                        TransliterateFromInternal(ScheduledProcedureStepDescriptionTrans);
                }

                return ScheduledProcedureStepDescription;
            }
            set
            {
                if (!IsDoTransliterate)
                    ScheduledProcedureStepDescription = value;
                else
                {
                    var transliterator = Transliterator.
                            TransliteratorFactory.CreateTransliterator(string.Empty);
                    ScheduledProcedureStepDescription =
                        transliterator.TransliterateToReadable(value);
                    ScheduledProcedureStepDescriptionTrans =
                        transliterator.TransliterateToInternal(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Mapped with Not.Insert and Not.Update on FKeyPATID, so assigning a different patient
        /// here does not change the stored link; set FKeyPATID instead.
        /// </summary>
        public virtual TblPatienten Patient { get; set; }

        /// <summary>
        /// Joined on StudyInstanceUID against TblStudies.StudyUID, not against the studies' primary
        /// key. If no study row matches, this stays null.
        /// </summary>
        public virtual TblStudies Study { get; set; }
        
        /// <summary>
        /// Shares the FKeyAETID column with the scalar property and is read-only in the same way as
        /// Patient. A missing AET row yields null.
        /// </summary>
        public virtual TblDicomAETs AET { get; set; }

        /// <summary>
        /// Not mapped in TblTermineMap, so it is computed on each read and never stored.
        /// </summary>
        public virtual string Location {
            get 
            {
                // Also covers appointments whose Patient is not loaded or has no matching row.
                if (Patient == null)
                    return "NO PATIENT DATA";
                // For example, last name "Muster", first name "Max" and PATID1 "123" give "Muster,
                // Max 123". A null part becomes an empty string, so a null first name gives
                // "Muster,  123".
                return Patient.PATNachname + ", " + Patient.PATVorname + " " + Patient.PATID1;
            }
            // The empty setter throws away every assigned value, so writing to Location has no
            // effect.
            set { }
        }

        /// <summary>
        /// Returns the boxed TerminID, which is 0 for an appointment that has not been saved yet.
        /// </summary>
        public override object GetTheKey()
        {
            return TerminID;
        }

    }

    /// <summary>
    /// Registers how TblTermine maps to tblTermine. The column lengths given here are the limits
    /// the database columns are declared with.
    /// </summary>
    public class TblTermineMap : ClassMap<TblTermine>
    {
        public TblTermineMap()
        {
            Table("tblTermine");
            LazyLoad();
            // Identity generation means the database assigns TerminID when the row is inserted;
            // any value set beforehand is not used as the key.
            Id(x => x.TerminID).Column("TerminID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Identity();
            Map(x => x.FKeyPATID).Column("FKeyPATID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Not.Nullable().Precision(10);
            Map(x => x.FKeyAETID).Column("FKeyAETID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Not.Nullable().Precision(10);
            Map(x => x.TerminDatum).Column("TerminDatum").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime").Not.Nullable();
            Map(x => x.TerminZeit).Column("TerminZeit").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime").Not.Nullable();
            Map(x => x.TerminBodypart).Column("TerminBodypart").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.TerminSonstiges).Column("TerminSonstiges").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.TerminUeberweiser).Column("TerminUeberweiser").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.ReferringPhysicianID).Column("ReferringPhysicianID").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.TerminUeberweiserTelefon).Column("TerminUeberweiserTelefon").CustomType("String").Access.Property().Generated.Never().Length(30);
            // Default("1") here, together with the constructor's Changed = true, gives new rows
            // the same flag value whichever side supplies it.
            Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
            Map(x => x.AccessionNumber).Column("AccessionNumber").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PATSize).Column("PATSize").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PATWeight).Column("PATWeight").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PATAddress).Column("PATAddress").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.MedicalAlerts).Column("MedicalAlerts").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.ContrastAllergies).Column("ContrastAllergies").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PregnancyStatus).Column("PregnancyStatus").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.StudyInstanceUID).Column("StudyInstanceUID").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.RequestingPhysician).Column("RequestingPhysician").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.RequestingService).Column("RequestingService").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.AdmissionID).Column("AdmissionID").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.SpecialNeeds).Column("SpecialNeeds").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.CurrentPatientLocation).Column("CurrentPatientLocation").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PatientInstitutionResidence).Column("PatientInstitutionResidence").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PatientState).Column("PatientState").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.RequestedContrastAgent).Column("RequestedContrastAgent").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.PreMedication).Column("PreMedication").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.RequestedProcedureID).Column("RequestedProcedureID").CustomType("String").Access.Property().Generated.Never().Length(16);
            Map(x => x.RequestedProcedurePriority).Column("RequestedProcedurePriority").CustomType("String").Access.Property().Generated.Never().Length(16);
            Map(x => x.RequestedProcedureDescription).Column("RequestedProcedureDescription").CustomType("String").Access.Property().Generated.Never().Length(64);
            Map(x => x.ScheduledProcedureStepID).Column("ScheduledProcedureStepID").CustomType("String").Access.Property().Generated.Never().Length(16);
            Map(x => x.ScheduledPerformingPhysicianName).Column("ScheduledPerformingPhysicianName").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.ScheduledProcedureStepDescription).Column("ScheduledProcedureStepDescription").CustomType("String").Access.Property().Generated.Never().Length(64);
            // The RPCS and SPCS properties map to column names with underscores (RPCS_CodeValue
            // and so on), so the property and column names differ.
            Map(x => x.RPCSCodeValue).Column("RPCS_CodeValue").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.RPCSCodingSchemeDesignator).Column("RPCS_CodingSchemeDesignator").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.RPCSCodeMeaning).Column("RPCS_CodeMeaning").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.SPCSCodeValue).Column("SPCS_CodeValue").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.SPCSCodingSchemeDesignator).Column("SPCS_CodingSchemeDesignator").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.SPCSCodeMeaning).Column("SPCS_CodeMeaning").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.TerminDauer).Column("TerminDauer").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
            Map(x => x.TerminStatus).Column("TerminStatus").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.TerminNotfall).Column("TerminNotfall").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit").Not.Nullable();
            Map(x => x.TerminExamCode).Column("TerminExamCode").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.StudyDescription).Column("StudyDescription").CustomType("String").Access.Property().Generated.Never().Length(100);
            Map(x => x.Modality).Column("Modality").CustomType("String").Access.Property().Generated.Never().Length(10);
            // Unlike Changed and TerminNotfall, this column has a default of 0 but is not declared
            // Not.Nullable, which is why the property is bool?.
            Map(x => x.Accepted).Column("Accepted").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit");

            Map(x => x.FKProcID).Column("FK_ProcID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
            Map(x => x.StepTerminID).Column("StepTerminID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
            Map(x => x.FKStatusID).Column("FK_StatusID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);

            Map(x => x.TerminZeitEnd).Column("TerminZeitEnd").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
            // The three Trans columns are mapped by name only, without a type, length or
            // nullability, so those come from NHibernate's defaults for string properties.
            Map(x => x.ScheduledProcedureStepDescriptionTrans).Column("ScheduledProcedureStepDescriptionTrans");
            Map(x => x.StudyDescriptionTrans).Column("StudyDescriptionTrans");
            Map(x => x.TerminBodypartTrans).Column("TerminBodypartTrans");

            // RowVersion is declared outside this file, in the base type. It is mapped to a
            // timestamp column Ver that the database generates, and Generated.Always makes
            // NHibernate reload it after each insert and update.
            OptimisticLock.None().Version(x => x.RowVersion).Generated.Always().Column("Ver").CustomType("BinaryBlob").CustomSqlType("timestamp");

            // FKeyPATID is mapped twice, once as a scalar and once here. Only one mapping may
            // write it, so this reference is marked Not.Insert and Not.Update. Not.LazyLoad loads
            // the patient together with the appointment. Unlike Study and AET, there is no
            // NotFound.Ignore here, so a missing patient row is not quietly turned into null.
            References(x => x.Patient).Column("FKeyPATID").Not.LazyLoad().Nullable().Not.Update().
                Not.Insert();
            // PropertyRef makes the join match StudyInstanceUID against StudyUID. NotFound.Ignore
            // leaves Study null when no study carries that UID.
            References(x => x.Study).
                Column("StudyInstanceUID").
                PropertyRef(x => x.StudyUID).
                Not.LazyLoad().Nullable().Not.Update().Not.Insert().NotFound.Ignore();

            // Read-only and eager like Patient, but NotFound.Ignore leaves AET null when FKeyAETID
            // points to no row.
            References(x => x.AET).  Column("FKeyAETID").
                           Not.LazyLoad().Nullable().Not.Update().
                               Not.Insert().NotFound.Ignore();
        }
    }
}
