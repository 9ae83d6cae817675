/*
 * Holds a patient record as an entity with virtual properties. It adds read-only values computed
 * from its invitation and appointment collections, and paired plain and Trans text fields for
 * names and IDs. The static IsDoTransliterate switch, shared by every instance in the process,
 * decides whether the properties ending in 3 read and write through the Transliterator library or
 * pass straight to the plain fields. NextStudyDate, IsSelfReg, IsCalled and IsCard all measure
 * against LastStudyDate, so they change whenever it or the collections change. The constructor
 * does not create Invitations and ScheduledFor, so both must be assigned before the computed
 * properties are read.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Mapping;
using Transliterator;

namespace PARISMessage.Model
{
	[Serializable]
	public class TblPatienten
	{
        /// <summary>
        /// Because this is static, toggling it affects all patients at once, including objects
        /// already loaded; the getters and setters check it at the moment they are called, not when
        /// the object was created.
        /// </summary>
        public static bool IsDoTransliterate;

		public TblPatienten()
		{
			// Changed starts true and Deleted starts at 0, so a newly built patient carries these
			// values into its first save.
			Changed = true;
			Deleted = 0;
		}

		public virtual int PATID
		{
			get;
			set;
		}

		public virtual string PATID1
		{
			get;
			set;
		}

		public virtual string PATID1Trans
		{
			get;
			set;
		}

		public virtual string PATID2
		{
			get;
			set;
		}

		public virtual string PATID2Trans
		{
			get;
			set;
		}

		public virtual string PATNachname
		{
			get;
			set;
		}

		public virtual string PATNachnameTrans
		{
			get;
			set;
		}

		public virtual string PATVorname
		{
			get;
			set;
		}

		public virtual string PATVornameTrans
		{
			get;
			set;
		}

		public virtual string PAT2Vorname
		{
			get;
			set;
		}

		public virtual string PAT2VornameTrans
		{
			get;
			set;
		}

		public virtual string PATGebName
		{
			get;
			set;
		}

		public virtual string PATGebNameTrans
		{
			get;
			set;
		}

		public virtual System.Nullable<DateTime> PATGebDatum
		{
			get;
			set;
		}

		public virtual string PATGebDatumTrans
		{
			get;
			set;
		}

		public virtual string PATGeschlecht
		{
			get;
			set;
		}

		public virtual string PATGeschlechtTrans
		{
			get;
			set;
		}

		public virtual System.Nullable<int> PATGroesse
		{
			get;
			set;
		}

		public virtual System.Nullable<double> PATGewicht
		{
			get;
			set;
		}

		public virtual string PATAddress
		{
			get;
			set;
		}

		public virtual string PATZusatz
		{
			get;
			set;
		}

		public virtual string PATSonstiges1
		{
			get;
			set;
		}

		public virtual string PATSonstiges2
		{
			get;
			set;
		}

		public virtual System.Nullable<bool> PATDSStatus
		{
			get;
			set;
		}

		public virtual string PATStatus
		{
			get;
			set;
		}

		public virtual System.Nullable<bool> PATNeu
		{
			get;
			set;
		}

		public virtual string PATSozVersNr
		{
			get;
			set;
		}

		public virtual System.Nullable<int> PATRasse
		{
			get;
			set;
		}

		public virtual string FKeyKVID
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyAufenthaltsortID
		{
			get;
			set;
		}

		public virtual string PATNationalitaet
		{
			get;
			set;
		}

		public virtual System.Nullable<int> TeachingCase
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyPATID
		{
			get;
			set;
		}

		public virtual bool Changed
		{
			get;
			set;
		}

		public virtual System.Nullable<bool> KKasse
		{
			get;
			set;
		}

		public virtual string PATArbeitgeber
		{
			get;
			set;
		}

		public virtual string VKDatum
		{
			get;
			set;
		}

		public virtual System.Nullable<DateTime> Datum
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyAllID
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyRiskID
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyMedID
		{
			get;
			set;
		}

		public virtual string Kasse
		{
			get;
			set;
		}

		public virtual string PATStatusZusatz
		{
			get;
			set;
		}

		public virtual string KartenNr
		{
			get;
			set;
		}

		public virtual string Phone
		{
			get;
			set;
		}

		public virtual string Email
		{
			get;
			set;
		}

		public virtual string ZipCode
		{
			get;
			set;
		}

		public virtual System.Nullable<int> Deleted
		{
			get;
			set;
		}

		public virtual string PATStrasse
		{
			get;
			set;
		}

		public virtual string PATWohnort
		{
			get;
			set;
		}

		public virtual string PATPLZ
		{
			get;
			set;
		}

		public virtual ISet<Tblinvitation> Invitations
		{
			get;
			set;
		}

		public virtual ISet<TblTermine> ScheduledFor
		{
			get;
			set;
		}

		public virtual System.Nullable<DateTime> LastStudyDate
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyUeberweiserID
		{
			get;
			set;
		}

		public virtual System.Nullable<int> FKeyPayerID
		{
			get;
			set;
		}

		public virtual string PolicyGroup
		{
			get;
			set;
		}

		public virtual string PolicyNumber
		{
			get;
			set;
		}

		public virtual TblUeberweiser DefaultReferrer
		{
			get;
			set;
		}

		public virtual TblPayer DefaultPayer
		{
			get;
			set;
		}

        public virtual System.Nullable<DateTime> NextStudyDate
        {
            get
            {
				// With no last study, the earliest appointment of any date is taken; with one,
				// only appointments on or after that date count. Example: appointments on day 3
				// and day 10 with LastStudyDate on day 5 give day 10, and with no LastStudyDate
				// they give day 3.
				if (LastStudyDate == null) { 
					var nextDate = ScheduledFor.OrderBy(x => x.TerminDatum).Select(x => x.TerminDatum).FirstOrDefault();
					// When no appointment qualifies, FirstOrDefault yields the default value,
					// which comes back as null so callers see no next date.
					return nextDate == default(DateTime) ? (DateTime?)null : nextDate;
				} else {
					var nextDate = ScheduledFor.Where(x => x.TerminDatum >= LastStudyDate).OrderBy(x => x.TerminDatum).Select(x => x.TerminDatum).FirstOrDefault();
					return nextDate == default(DateTime) ? (DateTime?)null : nextDate;
				}
            }
            // keep this dummy setter to let property reside in the internal dictionary
            set { }
        }

        public virtual bool IsSelfReg
        {
            get
            {
				// The tests are checked in order and the first true one wins: a self-registration
				// invitation sent after the last study; with no last study, any self-registration
				// invitation; with no last study, any appointment whose FKStatusID is null; with a
				// last study, any such appointment dated after it. The second test is needed
				// because DateSent > LastStudyDate is false whenever LastStudyDate is null, so the
				// first test never matches a patient without a last study.
				return Invitations.FirstOrDefault(x => x.DateSent > LastStudyDate && x.InvitationType == (int)ClientInvitationTypes.SelfRegistration) != null ? true
						: LastStudyDate == null && Invitations.FirstOrDefault(x => x.InvitationType == (int)ClientInvitationTypes.SelfRegistration) != null ? true
						: LastStudyDate == null && ScheduledFor.Count(x => x.FKStatusID == null) != 0 ? true
						: (LastStudyDate != null && ScheduledFor.Count(x => x.FKStatusID == null && x.TerminDatum > LastStudyDate) > 0) ? true
						: false;
			}
            // keep this dummy setter to let property reside in the internal dictionary
            set { }
        }

		public virtual bool IsCalled
		{
			get
			{
				// This follows the IsSelfReg pattern for Call invitations: one sent after the last
				// study, or any at all when there is no last study. Appointments are not
				// considered.
				return Invitations.FirstOrDefault(x => x.DateSent > LastStudyDate && x.InvitationType == (int)ClientInvitationTypes.Call) != null ? true
						: LastStudyDate == null && Invitations.FirstOrDefault(x => x.InvitationType == (int)ClientInvitationTypes.Call) != null ? true
						: false;
			}
            // keep this dummy setter to let property reside in the internal dictionary
            set { }
        }

        public virtual bool IsCard
		{
			get
			{
                // The same rule applies here to Card invitations.
                return Invitations.FirstOrDefault(x => x.DateSent > LastStudyDate && x.InvitationType == (int)ClientInvitationTypes.Card) != null ? true
						: LastStudyDate == null && Invitations.FirstOrDefault(x => x.InvitationType == (int)ClientInvitationTypes.Card) != null ? true
						: false;
			}
			// keep this dummy setter to let property reside in the internal dictionary
			set { }
		}

		public virtual string PatDisplayInfo 
		{
			get
			{
			    // This reads through the transliterating getters, so the text follows
			    // IsDoTransliterate, and a null part becomes empty; for example, a null surname
			    // and first name A give " A".
			    return this.PATNachname3 + " " + this.PATVorname3;
			}
			// keep this dummy setter to let property reside in the internal dictionary
			set { }
		}

		public virtual string PATNachname3
		{
            get
            {
                // The internal form is used only when the flag is on and PATNachnameTrans has
                // content; otherwise the plain column is returned even with the flag on, which
                // covers rows saved without a Trans value.
                if (IsDoTransliterate && !String.IsNullOrEmpty(this.PATNachnameTrans))
                {
                    // A transliterator is requested from the factory on every read and write
                    // rather than kept.
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    return trans.TransliterateFromInternal(PATNachnameTrans);
                }
                return PATNachname;

            }
            set
            {
                // With the flag on, one input fills both columns: the readable form goes to
                // PATNachname and the internal form to PATNachnameTrans. With it off, only
                // PATNachname changes and PATNachnameTrans keeps its earlier value.
                if (IsDoTransliterate)
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    PATNachname = trans.TransliterateToReadable(value);
                    PATNachnameTrans = trans.TransliterateToInternal(value);
                }
                else
                {
                    PATNachname = value;
                }
            }
		}

		public virtual string PATVorname3
		{
            get {
                // The same read and write rules as PATNachname3 apply here to PATVorname and
                // PATVornameTrans.
                if (IsDoTransliterate && !String.IsNullOrEmpty(this.PATVornameTrans))
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    return trans.TransliterateFromInternal(PATVornameTrans);
                }
                return PATVorname;
            }
			set {
                if (IsDoTransliterate)
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    PATVorname = trans.TransliterateToReadable(value);
                    PATVornameTrans = trans.TransliterateToInternal(value);
                }
                else
                {
                    PATVorname = value;
                }
            }
		}

		public virtual string PATID13
		{
            get {
                // The same rules apply here to PATID1 and PATID1Trans.
                if (IsDoTransliterate && !String.IsNullOrEmpty(this.PATID1Trans))
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    return trans.TransliterateFromInternal(PATID1Trans);
                }
                return PATID1;
            }
			set {
                if (IsDoTransliterate)
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    PATID1 = trans.TransliterateToReadable(value);
                    PATID1Trans = trans.TransliterateToInternal(value);
                }
                else
                {
                    PATID1 = value;
                }
            }
		}

		public virtual string PATID23
		{
            get {
                // The same rules apply here to PATID2 and PATID2Trans.
                if (IsDoTransliterate && !String.IsNullOrEmpty(this.PATID2Trans))
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    return trans.TransliterateFromInternal(PATID2Trans);
                }
                return PATID2;
            }
			set {
                if (IsDoTransliterate)
                {
                    var trans = TransliteratorFactory.CreateTransliterator("");
                    PATID2 = trans.TransliterateToReadable(value);
                    PATID2Trans = trans.TransliterateToInternal(value);
                }
                else
                {
                    PATID2 = value;
                }
            }
		}
	}
}
