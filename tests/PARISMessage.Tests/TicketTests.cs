/*
 * Checks how PARISTicket is filled from study and booking rows and that it survives an XML round
 * trip. It also checks that EncryptMe and DecryptMe scramble and restore report bytes and message
 * payloads. Study builds a fresh, unsaved study with its patient on each call, so the two tickets
 * do not share objects.
 */
using System;
using System.Linq;
using PARISMessage.Model;
using Xunit;

namespace PARISMessage.Tests
{
    public class TicketTests
    {
        static TblStudies Study() => new TblStudies
        {
            StudyID = 17, StudyUID = "1.2.3.17", StudyDescription = "Mammo", SendAET = "SITE_A", FKeyStatusID = 1, AdditionalField1 = "urgent", Success = true,
            Patient = new TblPatienten { PATID1 = "P17", PATNachname = "Muster", PATVorname = "Erika", PATGebDatum = new DateTime(1970, 5, 6), PATGeschlecht = "F" }
        };

        [Fact]
        public void TicketsAreFilledSurviveXmlAndCarryEncryptedReports()
        {
            var start = new DateTime(2030, 1, 7, 9, 0, 0);
            // Field mapping checked below: the booking's AE title becomes ReportingSite, the
            // study's SendAET becomes OriginalSite, TerminDauer becomes NumberOfImages and
            // AccessionNumber becomes Comments.
            var booking = new TblTermine { Study = Study(), AET = new TblDicomAETs { AET = "READER" }, FKeyAETID = 4, TerminDauer = 12, TerminZeit = start, TerminZeitEnd = start.AddMinutes(10), AccessionNumber = "ACC1" };
            var ticket = PARISTicket.CreateBookingTicket(booking);
            // A null booking yields no ticket rather than an exception.
            Assert.Null(PARISTicket.CreateBookingTicket(null));

            // The checks run on the deserialized copy, so they also cover the XML serialization of
            // each field checked.
            var back = Utility.DeserializeObject<PARISTicket>(Utility.SerializeObject(ticket));
            Assert.Equal(TicketType.Booking, back.TicketMessageType);
            Assert.Equal(ticket.MessageId, back.MessageId);
            Assert.Equal(("P17", "Muster", "Erika", (DateTime?)new DateTime(1970, 5, 6), "F"), (back.Patient.PatientID, back.Patient.LastName, back.Patient.FirstName, back.Patient.DOB, back.Patient.Sex));
            Assert.Equal((17, "1.2.3.17", "Mammo", "READER", "SITE_A", 12, (int?)1, "urgent", (bool?)true),
                (back.Study.LocalStudyId, back.Study.StudyUID, back.Study.StudyDescription, back.Study.ReportingSite, back.Study.OriginalSite, back.Study.NumberOfImages, back.Study.LocalStudyStatus, back.Study.StudyComment, back.Study.IsReadyToRead));
            Assert.Equal((start, start.AddMinutes(10), "ACC1", 4), (back.Booking.BookingStart, back.Booking.BookingEnd, back.Booking.Comments, back.Booking.LocalAETId));
            back.EncryptMe();                                           // a booking carries no reports
            back.DecryptMe();
            Assert.False(back.IsEncrypted);

            var update = PARISTicket.CreateDataUpdateTicket(Study());
            Assert.Equal((TicketType.DataUpdate, "P17", 17, (int?)1, "urgent"), (update.TicketMessageType, update.Patient.PatientID, update.Study.LocalStudyId, update.Study.LocalStudyStatus, update.Study.StudyComment));

            // Bytes 0 to 99. The report gets a clone, so the original array stays intact for
            // comparison after encryption changes the report's bytes.
            var content = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            update.Report = new[] { new ReportInfo { ReportFileName = "r.pdf", ReportTitle = "Befund", ReportContent = (byte[])content.Clone() } };
            update.EncryptMe();
            Assert.True(update.IsEncrypted);
            Assert.NotEqual(content, update.Report[0].ReportContent);
            // The ticket is serialized while encrypted, and decryption needs nothing but the
            // received copy.
            var received = Utility.DeserializeObject<PARISTicket>(Utility.SerializeObject(update));
            received.DecryptMe();
            Assert.False(received.IsEncrypted);
            Assert.Equal(content, received.Report[0].ReportContent);

            var message = new PARISMessage { Command = "SAVE_ME", ParameterBinary = content, ReturnValueBinary = null };
            message.EncryptMe();
            Assert.NotEqual(content, message.ParameterBinary);
            message.DecryptMe();
            Assert.Equal(content, message.ParameterBinary);
            // A null binary payload stays null through encrypt and decrypt.
            Assert.Null(message.ReturnValueBinary);
        }
    }
}
