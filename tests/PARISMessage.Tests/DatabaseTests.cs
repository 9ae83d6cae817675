/*
 * Integration tests that save linked rows through NHibernate sessions and read them back in a
 * fresh session. They also exercise the MySQL executor's id and free-slot helpers. The static
 * constructor switches the shared session factory to MySQL before any session is opened. NewId
 * wraps the executor so each row gets its key before Save.
 */
using System;
using System.Linq;
using PARISMessage.Model;
using PARISMessageHandler;
using Xunit;

namespace PARISMessage.Tests
{
    // All maps in the program's own session factory (007's NHibernateSession), on this machine's MariaDB (db/schema.sql).
    public class DatabaseTests
    {
        /// <summary>
        /// Runs once before the first use of NHibernateSession in this class, so every OpenSession
        /// here connects to MySQL.
        /// </summary>
        static DatabaseTests()
        {
            NHibernateSession.UseMySql = true;
            NHibernateSession.ConnectionString = "Server=127.0.0.1;Database=paris;User ID=paris;Password=paris-db";
        }

        static int NewId(NHibernate.ISession s, string table) => Convert.ToInt32(new GALDEDEXModelMethodsExecutorMySQL(s).GetNewID(table));

        [Fact]
        public void StudyWithItsPatientAETitleDocumentAndBookingIsSavedAndReadBack()
        {
            int studyId;
            // The tick suffix keeps the study UID unique per run, and with it the AE title and
            // patient id derived from it.
            string uid = "1.2.276.0.7230010." + DateTime.Now.Ticks;
            byte[] verInsert, verUpdate, docVer;
            using (var s = NHibernateSession.OpenSession())
            using (var tr = s.BeginTransaction())
            {
                var aet = new TblDicomAETs { AETID = NewId(s, "tbldicomaets"), AET = "AE" + uid.Substring(uid.Length - 8), ModalityLocation = "MG1" };
                var pat = new TblPatienten { PATID = NewId(s, "`tblpatienten`"), PATID1 = "P" + uid, PATNachname = "Muster", PATVorname = "Erika" };
                var study = new TblStudies { StudyID = NewId(s, "tblstudies"), FKeyPATID = pat.PATID, StudyUID = uid, SendAET = aet.AET, StudyDescription = "Mammo" };
                var doc = new TblDocuments { DocID = NewId(s, "tbldocuments"), FKeyStudyID = study.StudyID, DocFilename = uid + ".pdf" };
                var booking = new TblTermine { FKeyPATID = pat.PATID, FKeyAETID = aet.AETID, StudyInstanceUID = uid, TerminDatum = DateTime.Today, TerminZeit = DateTime.Today.AddHours(9) };
                s.Save(aet); s.Save(pat); s.Save(study); s.Save(doc); s.Save(booking);
                // Flushing inserts the rows, so the database-generated row version and booking id
                // become visible on the objects.
                s.Flush();
                verInsert = study.RowVersion;
                Assert.NotNull(booking.RowVersion);
                Assert.NotEqual(0, booking.TerminID);
                study.StudyDescription = "Mammo beidseits";
                // The second flush issues the update, so the row version read after it must differ
                // from the one read after the insert.
                s.Flush();
                verUpdate = study.RowVersion;
                docVer = doc.RowVersion;
                tr.Commit();
                studyId = study.StudyID;
            }
            // Row versions are 8 bytes and are compared as 64-bit numbers.
            Assert.Equal(8, verInsert.Length);
            Assert.NotEqual(BitConverter.ToUInt64(verInsert, 0), BitConverter.ToUInt64(verUpdate, 0));

            // A new session, so the values come from the database and not from the first session's
            // cache.
            using (var s = NHibernateSession.OpenSession())
            {
                var study = s.Get<TblStudies>(studyId);
                Assert.Equal("Mammo beidseits", study.StudyDescription);
                Assert.Equal(verUpdate, study.RowVersion);
                Assert.Equal("Muster", study.Patient.PATNachname);
                Assert.Equal(study.SendAET, study.SendAETName.AET);
                Assert.Equal(docVer, study.Documents.Single().RowVersion);
                // The test expects WorklistItems to yield the ModalityLocation of the AE title
                // booked for this study.
                Assert.Equal("MG1", study.WorklistItems);
                Assert.Equal(uid, study.Worklist.Single().Study.StudyUID);
            }
        }

        [Fact]
        public void MySqlExecutorHandsOutIdsPerTableAndTheNextFreeSlot()
        {
            using (var s = NHibernateSession.OpenSession())
            {
                var executor = new GALDEDEXModelMethodsExecutorMySQL(s);
                // Backtick quoting does not matter: consecutive calls on the same table return
                // consecutive ids.
                int first = Convert.ToInt32(executor.GetNewID("`tblsatzfrag`"));
                Assert.Equal(first + 1, Convert.ToInt32(executor.GetNewID("`tblsatzfrag`")));
                // A dbo. prefix maps to the same counter as the bare name. Calls on another table
                // do not advance the first table's counter, hence first + 2 below.
                int other = Convert.ToInt32(executor.GetNewID("dbo.tblbag"));
                Assert.Equal(other + 1, Convert.ToInt32(executor.GetNewID("tblbag")));
                Assert.Equal(first + 2, Convert.ToInt32(executor.GetNewID("`tblsatzfrag`")));

                int aetId = NewId(s, "tbldicomaets");
                var day = new DateTime(2030, 1, 7);
                using (var tr = s.BeginTransaction())
                {
                    // Three bookings on the station, 8:00-8:10, 8:10-8:20 and 8:30-8:40, leave a
                    // ten-minute gap at 8:20.
                    foreach (var (from, to) in new[] { (8 * 60, 8 * 60 + 10), (8 * 60 + 10, 8 * 60 + 20), (8 * 60 + 30, 8 * 60 + 40) })
                        s.Save(new TblTermine { FKeyAETID = aetId, FKeyPATID = 1, TerminDatum = day, TerminZeit = day.AddMinutes(from), TerminZeitEnd = day.AddMinutes(to) });
                    // The 7:00-8:00 booking is on a different station, so it must not block aetId.
                    s.Save(new TblTermine { FKeyAETID = aetId + 1, FKeyPATID = 1, TerminDatum = day, TerminZeit = day.AddHours(7), TerminZeitEnd = day.AddHours(8) });
                    tr.Commit();
                }
                // 7:00 is free for aetId. From 8:00, a 10-minute slot fits the 8:20 gap, but 15
                // minutes does not and falls to 8:40, after the last booking.
                Assert.Equal(day.AddHours(7), executor.GetFreeSlot(aetId, day.AddHours(7), 10));
                Assert.Equal(day.AddMinutes(8 * 60 + 20), executor.GetFreeSlot(aetId, day.AddHours(8), 10));
                Assert.Equal(day.AddMinutes(8 * 60 + 40), executor.GetFreeSlot(aetId, day.AddHours(8), 15));
            }
        }
    }
}
