/*
 * Drives the server's ticket, queue, scheduling and sending jobs against the database. Each test
 * works in its own folder under the fixture's folder and writes its own archive, studies, patients
 * and AE titles. The constructor points the static incoming and outgoing ticket folders at that
 * test's folder, so tests of this collection must not run side by side. Helpers save each row in a
 * committed transaction before the handler under test opens its own session. Queued images are
 * inspected in the DicomQueue folder under the outgoing path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PARISMessage;
using PARISMessage.Model;
using Xunit;

namespace PARISMessageHandler.Tests
{
    /// <summary>
    /// The server's timed work (the methods its background timer runs, with the settings it reads) against MariaDB
    /// and folders made here; in the collection of ClientServerTests, as both set the ticket folders.
    /// </summary>
    [Collection("MessageServer")]
    public class BackgroundWorkTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Twelve hex digits of a new GUID per test instance. It names the folder, study folder,
        /// patient, sites and AE titles, so the rows and files of different tests and runs stay
        /// apart.
        /// </summary>
        readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 12);
        readonly string dir, studyDir;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with fresh ticket
        /// folders and SendImagesOnlyOnce set to true, whatever an earlier test left in these
        /// static settings.
        /// </summary>
        public BackgroundWorkTests(ServerFixture server)
        {
            dir = Path.Combine(server.Folder, unique);
            studyDir = Directory.CreateDirectory(Path.Combine(dir, "archive", "S" + unique)).FullName;
            TicketHandler.TicketIncommingPath = Directory.CreateDirectory(Path.Combine(dir, "in")).FullName;
            TicketHandler.TicketOutGoingPath = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            TicketHandler.SendImagesOnlyOnce = true;
        }

        /// <summary>
        /// Commits the row at once so the handler's separate session sees it, and returns the same
        /// object with any generated values set.
        /// </summary>
        static T Save<T>(T row)
        {
            using (var s = NHibernateSession.OpenSession())
            using (var tr = s.BeginTransaction())
            {
                s.Save(row);
                tr.Commit();
            }
            return row;
        }

        /// <summary>Runs one HQL update or delete in a transaction of its own.</summary>
        static void Execute(Func<NHibernate.ISession, NHibernate.IQuery> query)
        {
            using (var s = NHibernateSession.OpenSession())
            using (var tr = s.BeginTransaction())
            {
                query(s).ExecuteUpdate();
                tr.Commit();
            }
        }

        /// <summary>
        /// Reads in a fresh session, so values changed by the handler are seen rather than a cached
        /// copy.
        /// </summary>
        static T Load<T>(object id)
        {
            using (var s = NHibernateSession.OpenSession())
                return s.Get<T>(id);
        }

        /// <summary>
        /// Takes the table's next id from the executor that the session factory chooses.
        /// </summary>
        static int NewId(string table)
        {
            using (var s = NHibernateSession.OpenSession())
                return Convert.ToInt32(NHibernateSession.CreateExecutor(s).GetNewID(table));
        }

        TblStudies NewStudy(DateTime? registered = null, params string[] files) => NewStudy("S" + unique, registered, files);

        /// <summary>A study (with its patient and archive) whose folder holds the given files.</summary>
        TblStudies NewStudy(string folder, DateTime? registered, params string[] files)
        {
            // Each call adds an archive row pointing at this test's archive folder; the study
            // folder below it is named by the folder argument.
            var archive = Save(new TblArchivePathes { ArchiveID = NewId("tblarchivepathes"), ArchivePath = Path.Combine(dir, "archive") });
            var patient = Save(new TblPatienten { PATID = NewId("`tblpatienten`"), PATID1 = "P" + unique, PATNachname = "B" + unique, PATVorname = "Berta", PATGebDatum = new DateTime(1970, 1, 2) });
            // Each file's text is its own name, which the queue test uses to check that an entry
            // points at the right file.
            foreach (var file in files)
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "archive", folder)).FullName, file), file);
            // StudyUID joins a hash of the unique tag with a fresh id, so repeated calls in one
            // test give different UIDs.
            return Save(new TblStudies
            {
                StudyID = NewId("tblstudies"), FKeyPATID = patient.PATID, FKeyArchiveID1 = archive.ArchiveID, StudyDirectory1 = folder,
                StudyUID = "1.2.826.0.1.3680043.9." + Math.Abs(unique.GetHashCode()) + "." + NewId("tblstudies"), SendAET = "Unknown",
                RegisterDateTime = registered, StudyDate = registered
            });
        }

        /// <summary>
        /// A sign of -1 gives a negative AETID, below every id the executor hands out.
        /// </summary>
        static TblDicomAETs NewAet(string aet, int port, string location = null, int sign = 1) =>
            Save(new TblDicomAETs { AETID = sign * NewId("tbldicomaets"), AET = aet, IPAdress = "127.0.0.1", IPPort = port, ModalityLocation = location });

        static string WriteTicket(string folder, PARISTicket ticket)
        {
            var file = Path.Combine(folder, ticket.MessageId + ".xml");
            File.WriteAllText(file, Utility.SerializeObject(ticket));
            return file;
        }

        /// <summary>
        /// An unsaved ticket with a new message id, whose study points at the saved row by id and
        /// UID.
        /// </summary>
        static PARISTicket Ticket(TicketType type, TblStudies study, string site) => new PARISTicket
        {
            MessageId = Guid.NewGuid(), MessageDate = DateTime.Now, TicketMessageType = type,
            Study = new StudyInfo { LocalStudyId = study.StudyID, StudyUID = study.StudyUID, ReportingSite = site }
        };

        /// <summary>Adds a line "site|folder" to sitemap.txt in the program folder.</summary>
        static void SiteMap(string line) =>
            File.AppendAllLines(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "sitemap.txt"), new[] { line });

        /// <summary>An outgoing booking of the study on the station, for a site mapped with "+" to the folder "booking".</summary>
        string Book(TblStudies study, TblDicomAETs station)
        {
            SiteMap("B" + unique + "|" + Directory.CreateDirectory(Path.Combine(dir, "booking")).FullName + "+");
            var booking = Ticket(TicketType.Booking, study, "B" + unique);
            booking.Booking = new BookingInfo { LocalAETId = station.AETID };
            return WriteTicket(TicketHandler.TicketOutGoingPath, booking);
        }

        /// <summary>
        /// With no name this is the queue folder itself, since combining with an empty string adds
        /// nothing.
        /// </summary>
        string Queue(string name = "") => Path.Combine(TicketHandler.TicketOutGoingPath, "DicomQueue", name);

        [Fact]
        public void ReadSettings_SetsTheStaticFieldsNamedInTheConfig()
        {
            // The three settings are static and read by other tests, so they are restored whatever
            // the outcome.
            var saved = (MessageHandler.DaysBackStudyDate, TicketHandler.SendImagesOnlyOnce, TicketHandler.DefaultReportingAET);
            try
            {
                Program.ReadSettings();                                 // this test assembly's App.config
                Assert.Equal((21, false, "CONFIGREADER"), (MessageHandler.DaysBackStudyDate, TicketHandler.SendImagesOnlyOnce, TicketHandler.DefaultReportingAET));
            }
            finally
            {
                (MessageHandler.DaysBackStudyDate, TicketHandler.SendImagesOnlyOnce, TicketHandler.DefaultReportingAET) = saved;
            }
        }

        [Fact]
        public void StartBackgroundWork_RunsTheJobsOnItsTimer()
        {
            var study = NewStudy();
            var urgent = Ticket(TicketType.Booking, study, "SITE");
            urgent.Study.IsUrgent = true;
            var file = WriteTicket(TicketHandler.TicketIncommingPath, urgent);
            // A queue entry holds four lines (file path, AE title, address and port, as the
            // outgoing test checks), so this empty one falls below that count.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Queue()).FullName, "short"), "");  // logged by the run's last job
            var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Error);
            Program.BackgroundInterval = Timeout.Infinite;              // one run: the timer is not set again after it

            Program.StartBackgroundWork();
            // Polls up to 300 times at 100 ms, about 30 seconds, until that last job has logged.
            for (int i = 0; i < 300 && !log.Logs.ToList().Any(x => x.Contains("less than 4 lines")); i++)
                Thread.Sleep(100);

            // The urgent booking was handled and removed, and its study marked Statim.
            Assert.False(File.Exists(file));
            Assert.Equal((byte)1, Load<TblStudies>(study.StudyID).Statim);
        }

        [Fact]
        public void IncomingBooking_MarksAKnownStudyUrgentAndKeepsOneForAnUnknownStudy()
        {
            var study = NewStudy();
            var urgent = Ticket(TicketType.Booking, study, "SITE");
            urgent.Study.IsUrgent = true;
            var known = WriteTicket(TicketHandler.TicketIncommingPath, urgent);
            var unknown = Ticket(TicketType.Booking, study, "SITE");
            // Same ticket shape, but with a UID no study has, so the booking cannot be matched.
            unknown.Study.StudyUID += ".404";
            var later = WriteTicket(TicketHandler.TicketIncommingPath, unknown);

            // One pass over the incoming folder handles both tickets.
            new TicketHandler().HandleTickets();

            Assert.Equal((byte)1, Load<TblStudies>(study.StudyID).Statim);
            Assert.False(File.Exists(known));
            // The unmatched ticket stays in the incoming folder instead of being deleted.
            Assert.True(File.Exists(later));
        }

        [Fact]
        public void IncomingReports_AreWrittenToTheStudyFolderWithTheirDocumentsAndRaiseTheStatus()
        {
            var study = NewStudy();
            // An existing document with the second report's name, dated 2020, checks that a report
            // of a known name updates that row instead of adding one.
            var old = Save(new TblDocuments { DocID = NewId("tbldocuments"), FKeyStudyID = study.StudyID, DocFilename = unique + "-old.pdf", DocDatum = new DateTime(2020, 1, 1) });
            var ticket = Ticket(TicketType.Reporting, study, "READER");
            ticket.Study.LocalStudyStatus = 1;
            ticket.Report = new[]
            {
                new ReportInfo { ReportFileName = unique + "-new.pdf", ReportTitle = "Mammo", ReportContent = Encoding.ASCII.GetBytes("new report") },
                new ReportInfo { ReportFileName = unique + "-old.pdf", ReportTitle = "Mammo", ReportContent = Encoding.ASCII.GetBytes("old report") }
            };
            // The reports travel encrypted, so the handler must decrypt them before writing the
            // files.
            ticket.EncryptMe();
            var file = WriteTicket(TicketHandler.TicketIncommingPath, ticket);

            new TicketHandler().HandleTickets();

            Assert.False(File.Exists(file));
            Assert.Equal("new report", File.ReadAllText(Path.Combine(studyDir, unique + "-new.pdf")));
            Assert.Equal("old report", File.ReadAllText(Path.Combine(studyDir, unique + "-old.pdf")));
            using (var s = NHibernateSession.OpenSession())
            {
                var docs = s.QueryOver<TblDocuments>().Where(x => x.FKeyStudyID == study.StudyID).List().ToDictionary(x => x.DocFilename);
                var added = docs[unique + "-new.pdf"];
                // The new document row gets an id above the existing one, the report title, status
                // 4 and the ticket's reporting site as typist.
                Assert.True(added.DocID > old.DocID);
                Assert.Equal(("Mammo", 4, "READER"), (added.DocTitle, added.Status, added.Typist));
                Assert.Equal(old.DocID, docs[unique + "-old.pdf"].DocID);
                // The existing row keeps its id and takes the ticket's date, compared within one
                // second.
                Assert.Equal(ticket.MessageDate, docs[unique + "-old.pdf"].DocDatum.Value, TimeSpan.FromSeconds(1));
                var updated = s.Get<TblStudies>(study.StudyID);
                // A ticket with status 1 results in study status 3 and InOut 1.
                Assert.Equal((3, 1), (updated.FKeyStatusID, updated.InOut));
            }
        }

        [Fact]
        public void IncomingReportNamedOutsideTheStudyFolder_IsRefusedAndTheTicketStays()
        {
            var study = NewStudy();
            var ticket = Ticket(TicketType.Reporting, study, "READER");
            // The ../ prefix would place the file in the archive folder beside the study folder,
            // outside the study.
            ticket.Report = new[] { new ReportInfo { ReportFileName = "../" + unique + ".pdf", ReportContent = new byte[] { 1 } } };
            var file = WriteTicket(TicketHandler.TicketIncommingPath, ticket);

            new TicketHandler().HandleTickets();

            Assert.False(File.Exists(Path.Combine(dir, "archive", unique + ".pdf")));
            Assert.True(File.Exists(file));
            using (var s = NHibernateSession.OpenSession())
                Assert.Empty(s.QueryOver<TblDocuments>().Where(x => x.FKeyStudyID == study.StudyID).List());
        }

        [Fact]
        public void OutgoingTickets_AreCopiedToTheMappedSiteAndABookingQueuesTheStudysImages()
        {
            // Of these four files, only the .dcm, .SR and .pr ones are expected in the queue;
            // d.txt is left out.
            var study = NewStudy(null, "a.dcm", "b.SR", "c.pr", "d.txt");
            var reader = NewAet("READ" + unique.Substring(0, 8), 11112);
            var bookingFile = Book(study, reader);
            var reportingSite = Directory.CreateDirectory(Path.Combine(dir, "reporting")).FullName;
            SiteMap("R" + unique + "|" + reportingSite);
            var reportingFile = WriteTicket(TicketHandler.TicketOutGoingPath, Ticket(TicketType.Reporting, study, "R" + unique));
            // A site with no line in sitemap.txt, which is expected to be logged as not mapped.
            WriteTicket(TicketHandler.TicketOutGoingPath, Ticket(TicketType.Reporting, study, "U" + unique));
            var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Error);

            new TicketHandler().HandleTickets();

            Assert.Contains(log.Logs, x => x.Contains("U" + unique + " is not mapped"));

            Assert.Equal(new[] { Path.GetFileName(bookingFile) }, Directory.GetFiles(Path.Combine(dir, "booking")).Select(Path.GetFileName));
            Assert.Equal(new[] { Path.GetFileName(reportingFile) }, Directory.GetFiles(reportingSite).Select(Path.GetFileName));
            // No ticket, mapped or not, stays at the top of the outgoing folder. The queue is a
            // subfolder, so GetFiles does not count it.
            Assert.Empty(Directory.GetFiles(TicketHandler.TicketOutGoingPath));
            Assert.Equal(new[] { "a.dcm", "b.SR", "c.pr" }, Directory.GetFiles(Queue()).Select(Path.GetFileName).OrderBy(x => x));
            var entry = File.ReadAllLines(Queue("a.dcm"));
            // A queue entry's first line is the full path of the study file, followed by the
            // station's AE title, address and port.
            Assert.Equal(new[] { reader.AET, "127.0.0.1", "11112" }, entry.Skip(1));
            Assert.Equal("a.dcm", File.ReadAllText(entry[0]));
            // Queuing the booked study sets its status to 2.
            Assert.Equal(2, Load<TblStudies>(study.StudyID).FKeyStatusID);
        }

        [Fact]
        public void StudiesWithoutTheirFolderOrArchive_KeepTheirTicketAndStopNoOther_AndOldQueueFoldersGo()
        {
            var noFolder = NewStudy("gone", null);                      // its study folder does not exist
            var noArchive = NewStudy();
            // Removes the archive row while the study still refers to it.
            Execute(s => s.CreateQuery("delete TblArchivePathes where ArchiveID = :id").SetInt32("id", noArchive.FKeyArchiveID1.Value));
            Directory.CreateDirectory(Queue(noFolder.StudyUID + "_1"));
            var old = Directory.CreateDirectory(Queue(noArchive.StudyUID + "_1"));
            // Backdated by two days, so only this queue folder counts as old; the one created just
            // before it stays.
            old.LastWriteTime = DateTime.Now.AddDays(-2);
            var booking = Book(noFolder, NewAet("READ" + unique.Substring(0, 8), 11112));     // its images can't be queued
            var reportingSite = Directory.CreateDirectory(Path.Combine(dir, "reporting")).FullName;
            SiteMap("R" + unique + "|" + reportingSite);
            var reporting = WriteTicket(TicketHandler.TicketOutGoingPath, Ticket(TicketType.Reporting, noFolder, "R" + unique));

            new TicketHandler().HandleTickets();

            // The booking of the study without a folder stays in place with .no_path_mapping
            // appended, while the reporting ticket of the same study still goes out.
            Assert.True(File.Exists(booking + ".no_path_mapping"));
            Assert.Equal(new[] { Path.GetFileName(reporting) }, Directory.GetFiles(reportingSite).Select(Path.GetFileName));
            Assert.False(File.Exists(reporting));
            Assert.True(Directory.Exists(Queue(noFolder.StudyUID + "_1")));
            Assert.False(Directory.Exists(old.FullName));
        }

        [Fact]
        public void BookingWithPriors_QueuesTheImagesOfThePatientsOtherStudies()
        {
            var study = NewStudy(null, "a.dcm");
            NewStudy("prior", null, "p.dcm");                           // another patient row of the same name and birth date
            Book(study, NewAet("READ" + unique.Substring(0, 8), 11112));
            // IncludePriors is static, so it is turned off again even when the run throws.
            TicketHandler.IncludePriors = true;
            try
            {
                new TicketHandler().HandleTickets();
            }
            finally
            {
                TicketHandler.IncludePriors = false;
            }
            // p.dcm comes from the second study, whose patient row has the same name and birth
            // date; both files are queued for the one booking.
            Assert.Equal(new[] { "a.dcm", "p.dcm" }, Directory.GetFiles(Queue()).Select(Path.GetFileName).OrderBy(x => x));
        }

        [Fact]
        public void ImagesArrivingLaterInAQueuedStudy_AreQueuedOnceWithSendImagesOnlyOnce()
        {
            var study = NewStudy(null, "a.dcm");
            var reader = NewAet("READ" + unique.Substring(0, 8), 11112);
            Book(study, reader);
            var tickets = new TicketHandler();
            tickets.HandleTickets();
            File.Delete(Queue("a.dcm"));                                // sent
            File.WriteAllText(Path.Combine(studyDir, "b.dcm"), "b");

            // Only the newly arrived file is queued, because a.dcm was already sent once.
            tickets.HandleTickets();
            Assert.Equal(new[] { "b.dcm" }, Directory.GetFiles(Queue()).Select(Path.GetFileName));

            File.Delete(Queue("b.dcm"));
            tickets.HandleTickets();
            // With no new file, nothing is queued.
            Assert.Empty(Directory.GetFiles(Queue()));

            TicketHandler.SendImagesOnlyOnce = false;                   // every file of the study again once a new one arrives
            File.WriteAllText(Path.Combine(studyDir, "c.dcm"), "c");
            tickets.HandleTickets();
            // With the setting off, the new file brings back every file of the study.
            Assert.Equal(new[] { "a.dcm", "b.dcm", "c.dcm" }, Directory.GetFiles(Queue()).Select(Path.GetFileName).OrderBy(x => x));
        }

        [Fact]
        public void AutoAssignment_WritesRulesAndBooksANewStudyOnTheLeastLoadedStationAtTheNextFreeSlot()
        {
            // ids below all others: no booking of another test lands on them, and the free one comes first of the stations
            // without bookings from today (in the order the scheduler keeps), whatever other stations the database holds
            var free = NewAet("FREE" + unique.Substring(0, 8), 104, "Reading", -1);
            // Both stations share port and location, so they differ only in their bookings.
            var busy = NewAet("BUSY" + unique.Substring(0, 8), 104, "Reading", -1);
            var rules = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Rules");
            try
            {
                var study = NewStudy(DateTime.Now);
                var ct = Save(new TblModalities { ModID = NewId("tblmodalities"), Modality = "CT" });
                Execute(s => s.CreateQuery("update TblStudies set FKeyModID = :mod where StudyID = :id").SetInt32("mod", ct.ModID).SetInt32("id", study.StudyID));
                var today = DateTime.Today;
                // Busy has a booking today from 01:00 to 02:00, which counts toward today's load.
                Save(new TblTermine { FKeyAETID = busy.AETID, FKeyPATID = study.FKeyPATID, TerminDatum = today, TerminZeit = today.AddHours(1), TerminZeitEnd = today.AddHours(2) });
                // from yesterday into today: not today's load, but the station is busy until 00:07
                Save(new TblTermine { FKeyAETID = free.AETID, FKeyPATID = study.FKeyPATID, TerminDatum = today.AddDays(-1), TerminZeit = today.AddMinutes(-5), TerminZeitEnd = today.AddMinutes(7) });

                // The first run, with scheduling off, only writes a rule file per station and
                // books nothing.
                AutoScheduler.DoAutoSchedule = false;
                new AutoScheduler().DoAutoAssignment();
                var rule = Utility.DeserializeObject<Rule>(File.ReadAllText(Path.Combine(rules, busy.AET + ".xml")));
                // The written rule accepts any origin and modality and has one slot for today.
                Assert.Equal(("ANY", "ANY", 1), (rule.StudyOrigin, rule.Modality, rule.WorkingPlan.GetSlotsForToday().Length));
                Assert.True(File.Exists(Path.Combine(rules, free.AET + ".xml")));
                Assert.Null(Load<TblStudies>(study.StudyID).FKeyStatusID);

                AutoScheduler.DoAutoSchedule = true;
                // The second run books the study, and the test expects it on the free station.
                new AutoScheduler().DoAutoAssignment();

                using (var s = NHibernateSession.OpenSession())
                {
                    var booked = s.QueryOver<TblTermine>().Where(x => x.StudyInstanceUID == study.StudyUID).List().Single();
                    // Expected on the free station from 00:10 to 00:20, after its carried-over
                    // booking ends at 00:07, with the modality taken from the study's modality
                    // row.
                    Assert.Equal((free.AETID, today.AddMinutes(10), today.AddMinutes(20), "CT"), (booked.FKeyAETID, booked.TerminZeit, booked.TerminZeitEnd.Value, booked.Modality));
                    // Booking moves the study's status from null to 0.
                    Assert.Equal(0, s.Get<TblStudies>(study.StudyID).FKeyStatusID);
                }
                // A booking ticket for the station is written to the outgoing folder, with the
                // station's AE title as reporting site.
                var ticket = Directory.GetFiles(TicketHandler.TicketOutGoingPath, "*.xml")
                    .Select(f => Utility.DeserializeObject<PARISTicket>(File.ReadAllText(f))).Single(t => t.Study.StudyUID == study.StudyUID);
                Assert.Equal((TicketType.Booking, free.AET, free.AETID, today.AddMinutes(10)), (ticket.TicketMessageType, ticket.Study.ReportingSite, ticket.Booking.LocalAETId, ticket.Booking.BookingStart));
            }
            finally
            {
                AutoScheduler.DoAutoSchedule = false;
                using (var s = NHibernateSession.OpenSession())                // no reporting stations of this test stay for later runs
                using (var tr = s.BeginTransaction())
                {
                    // Bookings are deleted first, then the stations they refer to.
                    s.CreateQuery("delete TblTermine where FKeyAETID in (:ids)").SetParameterList("ids", new[] { free.AETID, busy.AETID }).ExecuteUpdate();
                    s.CreateQuery("delete TblDicomAETs where AETID in (:ids)").SetParameterList("ids", new[] { free.AETID, busy.AETID }).ExecuteUpdate();
                    tr.Commit();
                }
                File.Delete(Path.Combine(rules, free.AET + ".xml"));
                File.Delete(Path.Combine(rules, busy.AET + ".xml"));
            }
        }

        [Fact]
        public void AutoAssignment_WithoutAMatchingReportingStation_LeavesTheStudyUnassigned()
        {
            var study = NewStudy(DateTime.Now);
            // Running with scheduling off serves only to have the rule files written.
            new AutoScheduler().DoAutoAssignment();                     // a rule file for each reporting station of the database
            var rules = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Rules"), "*.xml").ToDictionary(x => x, File.ReadAllText);
            foreach (var rule in rules)                                 // none takes this study's origin: the default station, not a reporting one, is left
                File.WriteAllText(rule.Key, rule.Value.Replace("<StudyOrigin>ANY</StudyOrigin>", "<StudyOrigin>ELSEWHERE</StudyOrigin>"));
            AutoScheduler.DoAutoSchedule = true;
            try
            {
                new AutoScheduler().DoAutoAssignment();
                using (var s = NHibernateSession.OpenSession())
                {
                    Assert.Empty(s.QueryOver<TblTermine>().Where(x => x.StudyInstanceUID == study.StudyUID).List());
                    // The study gets no booking and no status, and no outgoing ticket is written.
                    Assert.Null(s.Get<TblStudies>(study.StudyID).FKeyStatusID);
                }
                Assert.Empty(Directory.GetFiles(TicketHandler.TicketOutGoingPath, "*.xml"));
            }
            finally
            {
                AutoScheduler.DoAutoSchedule = false;
                foreach (var rule in rules)
                    File.WriteAllText(rule.Key, rule.Value);
                // A null status is what the scheduler picks up, as the test above shows; setting 0
                // keeps later runs from booking this study.
                Execute(s => s.CreateQuery("update TblStudies set FKeyStatusID = 0 where StudyID = :id").SetInt32("id", study.StudyID));  // no later run books it
            }
        }

        [Fact]
        public void SendImages_StoresEachQueuedFileAtItsStationAndKeepsWhatCannotBeSent()
        {
            var study = NewStudy(null, "b.dcm");                        // not a DICOM file: cannot be sent
            // A real two-by-two DICOM image whose SOP instance UID is the study UID plus .9.
            MakeImage(Path.Combine(studyDir, "a.dcm"), study.StudyUID);
            var received = Directory.CreateDirectory(Path.Combine(dir, "received")).FullName;
            int port = FreePort();
            var reader = NewAet("STORE" + unique.Substring(0, 8), port);
            Book(study, reader);
            // Handling the booking queues both files for the station.
            new TicketHandler().HandleTickets();

            // storescp stores what it receives in the received folder, and on each reception runs
            // echo with the #a and #c placeholders to write AE titles into the titles file.
            using (var storescp = Process.Start(new ProcessStartInfo("storescp", $"-od \"{received}\" -xcr \"echo #a #c > {dir}/titles\" {port}") { UseShellExecute = false }))
            {
                try
                {
                    // Waits up to 10 seconds for the listener before sending.
                    for (int i = 0; i < 100 && !Listening(port); i++)
                        Thread.Sleep(100);
                    new DicomHandler().HandleSendImages();
                }
                finally
                {
                    // Killed in finally, so the process does not outlive a failing send.
                    storescp.Kill();
                }
            }

            // Exactly one file arrived, and it is the image made above.
            Assert.Equal(study.StudyUID + ".9", Dicom.DicomFile.Open(Directory.GetFiles(received).Single()).Dataset.GetSingleValueOrDefault(Dicom.DicomTag.SOPInstanceUID, ""));
            var titles = Path.Combine(dir, "titles");                  // written by a shell that storescp starts
            // Waits up to 5 seconds for the shell to finish the line, which echo ends with a
            // newline.
            for (int i = 0; i < 50 && !(File.Exists(titles) && File.ReadAllText(titles).EndsWith("\n")); i++)
                Thread.Sleep(100);
            // The sender's calling title, followed by the station's AE title as called title.
            Assert.Equal("VARIOSTORAGE " + reader.AET, File.ReadAllText(titles).Trim());
            // The text file could not be sent and stays queued, while the sent one is removed.
            Assert.Equal(new[] { "b.dcm" }, Directory.GetFiles(Queue()).Select(Path.GetFileName));
        }

        static void MakeImage(string path, string studyUid)
        {
            // A minimal image of 2 rows by 2 columns of 8-bit monochrome samples, with the four
            // pixel bytes given inline.
            File.WriteAllLines(path + ".txt", new[] {
                "(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]", $"(0008,0018) UI [{studyUid}.9]", "(0008,0060) CS [OT]", "(0010,0010) PN [BACKGROUND^BERTA]",
                $"(0020,000d) UI [{studyUid}]", $"(0020,000e) UI [{studyUid}.1]", "(0028,0002) US 1", "(0028,0004) CS [MONOCHROME2]",
                "(0028,0010) US 2", "(0028,0011) US 2", "(0028,0100) US 8", "(0028,0101) US 8", "(0028,0102) US 7", "(0028,0103) US 0",
                "(7fe0,0010) OB 01\\02\\03\\04" });
            // Waits at most 30 seconds and fails the test on timeout or a nonzero exit.
            using (var p = Process.Start(new ProcessStartInfo("dump2dcm", $"-g \"{path}.txt\" \"{path}\"") { UseShellExecute = false }))
                Assert.True(p.WaitForExit(30000) && p.ExitCode == 0);
            File.Delete(path + ".txt");
        }

        static int FreePort()
        {
            // Port 0 lets the system choose an unused port, which is read back before the listener
            // stops and releases it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static bool Listening(int port)
        {
            // A completed connection means storescp is accepting; a refused one throws
            // SocketException and counts as not yet listening.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }
    }
}
