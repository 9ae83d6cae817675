/*
 * A serializable ticket describing a patient, a study, a booking and reports exchanged between
 * sites. Each factory method fills a fresh ticket from database entities, with a new Guid and the
 * current local time. The booking factory reads an appointment together with the study and patient
 * it links to. The data-update factory carries only identifiers, status and comment. EncryptMe and
 * DecryptMe touch only each report's ReportContent.
 */
using System;

namespace PARISMessage
{
    [Serializable]
    public class PARISTicket
    {
        public Guid MessageId;
        /// <summary>
        /// Neither factory sets this, so it stays Guid.Empty on tickets they create.
        /// </summary>
        public Guid ResponseToMessageId;


        public DateTime MessageDate;

        public TicketType TicketMessageType;

        public PatientInfo Patient;

        public StudyInfo Study;

        public BookingInfo Booking;

        public ReportInfo[] Report { get; set; }

        public string Remarks;

        public bool IsEncrypted;

     
        /// <summary>
        /// Returns null for a null entry. Otherwise the entry's Study, Study.Patient and AET must
        /// be non-null, and TerminDauer and TerminZeitEnd are read through .Value, so they must
        /// hold values.
        /// </summary>
        public static PARISTicket CreateBookingTicket(Model.TblTermine forTermineEntry)
        {

            if (forTermineEntry == null) return null;

            PARISTicket ticket = new PARISTicket() { MessageDate = DateTime.Now, MessageId = Guid.NewGuid(), TicketMessageType = TicketType.Booking };

            ticket.Patient = new PatientInfo()
            {
                DOB = forTermineEntry.Study.Patient.PATGebDatum,
                FirstName = forTermineEntry.Study.Patient.PATVorname,
                LastName = forTermineEntry.Study.Patient.PATNachname,
                PatientID = forTermineEntry.Study.Patient.PATID1,
                Sex = forTermineEntry.Study.Patient.PATGeschlecht,
            };

            ticket.Study = new StudyInfo()
            {
                LocalStudyId = forTermineEntry.Study.StudyID,
                StudyUID = forTermineEntry.Study.StudyUID,
                StudyDescription = forTermineEntry.Study.StudyDescription,
                ReportingSite = forTermineEntry.AET.AET,
                OriginalSite = forTermineEntry.Study.SendAET,
                NumberOfImages = forTermineEntry.TerminDauer.Value,
                LocalStudyStatus = forTermineEntry.Study.FKeyStatusID,
                StudyComment = forTermineEntry.Study.AdditionalField1,
                IsReadyToRead = forTermineEntry.Study.Success,

            };

            ticket.Booking = new BookingInfo()
            {
                BookingStart = forTermineEntry.TerminZeit,
                BookingEnd = forTermineEntry.TerminZeitEnd.Value,
                Comments = forTermineEntry.AccessionNumber,
                LocalAETId = forTermineEntry.FKeyAETID,

            };

            // A fixed label naming the ticket kind, alongside TicketMessageType.
            ticket.Remarks = "BOOKING";

            return ticket;
           
        
        }

        /// <summary>
        /// A null entry, or one without a Patient, throws NullReferenceException here. Booking and
        /// Report stay null, and only the patient id is filled in PatientInfo.
        /// </summary>
        public static PARISTicket CreateDataUpdateTicket(Model.TblStudies forStudyEntry)
        {
            PARISTicket ticket = new PARISTicket() { MessageDate = DateTime.Now, MessageId = Guid.NewGuid(), TicketMessageType = TicketType.DataUpdate };

            ticket.Patient = new PatientInfo()
            {
                PatientID = forStudyEntry.Patient.PATID1,
               
            };

            ticket.Study = new StudyInfo()
            {
                LocalStudyId = forStudyEntry.StudyID,
                StudyUID = forStudyEntry.StudyUID,
                LocalStudyStatus = forStudyEntry.FKeyStatusID,
                StudyComment = forStudyEntry.AdditionalField1,
               

            };

            
            // Receivers comparing Remarks must match this exact text.
            ticket.Remarks = "STYDY_UPDATE";

            return ticket;
        }


        public void EncryptMe()
        {
            // Report is rechecked for null in the loop condition, so a ticket without reports is
            // still marked. A null ReportContent stays null.
            for (int i = 0; Report != null && i < Report.Length; i++) Report[i].ReportContent = BCEngine.Encrypt(Report[i].ReportContent);
            // Set regardless of its previous value, so calling EncryptMe twice encrypts each
            // content twice.
            IsEncrypted = true;
            
        }

        public void DecryptMe()
        {
            for (int i = 0; Report != null && i < Report.Length; i++) Report[i].ReportContent = BCEngine.Decrypt(Report[i].ReportContent);
            IsEncrypted = false;
        }


    }
}
