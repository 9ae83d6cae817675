/*
 * Serializable parts of a ticket: the TicketType enum names the kind of ticket, and plain
 * field-only classes carry its patient, study, booking and report data.
 */
using System;

namespace PARISMessage
{
    /// <summary>
    /// The parts of a PARISTicket; tickets travel between sites as XML files.
    /// </summary>
    public enum TicketType
    {
        Booking,
        DataUpdate,
        Reporting
    }

    [Serializable]
    public class PatientInfo
    {
        public string PatientID;
        public string LastName;
        public string FirstName;
        /// <summary>
        /// A null DOB means no date of birth was given.
        /// </summary>
        public DateTime? DOB;
        public string Sex;
    }

    [Serializable]
    public class StudyInfo
    {
        public int LocalStudyId;
        public string StudyUID;
        public string StudyDescription;
        public string ReportingSite;
        public string OriginalSite;
        public int NumberOfImages;
        /// <summary>
        /// These two are nullable, so a ticket can leave the status and the ready-to-read flag
        /// unset.
        /// </summary>
        public int? LocalStudyStatus;
        public string StudyComment;
        public bool? IsReadyToRead;
        public bool IsUrgent;
    }

    [Serializable]
    public class BookingInfo
    {
        public DateTime BookingStart;
        public DateTime BookingEnd;
        public string Comments;
        public int LocalAETId;
    }

    [Serializable]
    public class ReportInfo
    {
        /// <summary>
        /// These classes run no checks, so any string or byte field may arrive null or empty.
        /// </summary>
        public string ReportFileName;
        public string ReportTitle;
        public byte[] ReportContent;
    }
}
