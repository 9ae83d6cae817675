/*
 * Moves ticket XML files through two folders and applies them to the database and the file system.
 * HandleTickets reads incoming tickets first: a booking marks an urgent study, a report writes its
 * files into the study folder and records them as documents, and the file is deleted once that
 * succeeds. Outgoing tickets are copied to a folder mapped from the ticket's reporting site
 * through sitemap.txt, and bookings whose mapped path ends in "+" also queue the study's images
 * for a DICOM destination. Queued images are tracked in DicomQueue, in one subfolder per study and
 * destination that records what was already queued. Set the static paths before constructing,
 * because the constructor loads the map and creates DicomQueue under TicketOutGoingPath.
 */
using NHibernate.Linq;
using NLog;
using PARISMessage;
using PARISMessage.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PARISMessageHandler
{
    public class TicketHandler: ITicketHandler
    {
        private static Logger logger = LogManager.GetLogger("message");

        public static string DefaultReportingAET = "Viewer64";
        /// <summary>
        /// Both folder paths stay empty until set, and HandleTickets does nothing for a folder that
        /// does not exist.
        /// </summary>
        public static string TicketIncommingPath = "";
        public static string TicketOutGoingPath = "";
        /// <summary>
        /// When true, an image is queued again for a destination only if its name is missing from
        /// that destination's subfolder in DicomQueue.
        /// </summary>
        public static bool SendImagesOnlyOnce = true;
        public static bool IncludePriors = false;
        public static int DaysBackStudyDate = 14;

        /// <summary>
        /// These are compared against the file extension after lower-casing, so ".DCM" and ".dcm"
        /// both qualify.
        /// </summary>
        private static string[] _filesToSearch=new string[] { ".dcm",".sr",".pr" };

        /// <summary>
        /// The map is static and filled by every construction, so a second instance adds nothing:
        /// its duplicate keys throw inside the loader and are skipped.
        /// </summary>
        private static Dictionary<string, string> _reportingToBridgePathMap = new Dictionary<string, string>();

        /// <summary>
        /// Construction loads the site map and ensures DicomQueue exists, and
        /// HandleAdditionalImages relies on that folder being there.
        /// </summary>
        public TicketHandler()
        {
            InitMe();
        }

        public void HandleTickets()
        {
            if (!Directory.Exists(TicketIncommingPath))
                return;

            // The search includes subfolders. Queue files are named after image files (.dcm, .sr,
            // .pr), so the same kind of search on the outgoing side never picks them up.
            var incomingTicketFiles = Directory.GetFiles(TicketIncommingPath, "*.xml", SearchOption.AllDirectories);
            foreach (var incoming in incomingTicketFiles)
            {
                logger.Trace("Processing incomming ticket " + incoming);
                var ticket = Utility.DeserializeObject<PARISTicket>(File.ReadAllText(incoming));
                // A ticket that fails to deserialize or to apply stays in the folder and is tried
                // again on the next run.
                if (ticket != null && HandleIncomingTicket(ticket))
                    File.Delete(incoming);
            }

            // Incoming tickets are still handled when the outgoing folder is missing; only the
            // outgoing half is skipped.
            if (!Directory.Exists(TicketOutGoingPath))
                return;

            // Images that reached already queued studies are picked up before new outgoing tickets
            // add more queue entries.
            HandleAdditionalImages();

            var outgoingTicketFiles = Directory.GetFiles(TicketOutGoingPath, "*.xml", SearchOption.AllDirectories);
            foreach (var outgoing in outgoingTicketFiles)
            {
                logger.Trace("Processing outgoing ticket "+outgoing);
                var ticket = Utility.DeserializeObject<PARISTicket>(File.ReadAllText(outgoing));

                if (ticket != null)
                {
                    // A false result comes only from an exception inside HandleOutGoingTicket. The
                    // rename leaves the file out of later "*.xml" searches, so it is not retried.
                    if (!HandleOutGoingTicket(ticket, outgoing))
                        File.Move(outgoing, outgoing+".no_path_mapping");
                    else
                    {
                        // A delete that fails is ignored, so the same ticket is copied and queued
                        // again on the next run.
                        try
                        {
                            File.Delete(outgoing);
                        }
                        catch
                        {
                            
                        }
                    }
                }
               


            }
        }

        /// <summary>
        /// Returns true both when the ticket is handled and when its site has no mapping, so both
        /// cases delete the ticket; only a system exception returns false.
        /// </summary>
        public bool HandleOutGoingTicket(PARISTicket ticket, string fileName)
        {
            try
            {
                // A null reporting site makes the map lookup throw ArgumentNullException, which
                // the SystemException handler turns into false.
                var path = GetPath(ticket.Study.ReportingSite);

                if (path == null)
                {
                    logger.Error("Path for reporting site: " + ticket.Study.ReportingSite + " is not mapped! Ticket " +
                                 ticket.MessageId + " removed.");
                    return true;
                }

                if (ticket.TicketMessageType == TicketType.Booking)
                {
                    logger.Trace("Ticket " + ticket.MessageId + " recognized as BOOKING");

                    // A trailing "+" in the map value is only a flag, so it is stripped to get the
                    // folder. If that folder is missing, the copy is skipped but the ticket still
                    // counts as handled.
                    if (Directory.Exists(path.TrimEnd('+')))
                        File.Copy(fileName, path.TrimEnd('+') + "\\" + new FileInfo(fileName).Name, true);

                    // Example: a map value of "D:\Bridge+" copies the ticket to D:\Bridge and then
                    // queues the local study for the booking's AET, plus the prior studies when
                    // IncludePriors is set.
                    if (path.EndsWith("+"))
                        EnqueueDicomStudy(ticket.Study.LocalStudyId, ticket.Booking.LocalAETId,IncludePriors);

                }
                else if (ticket.TicketMessageType == TicketType.Reporting)
                {
                    logger.Trace("Ticket " + ticket.MessageId + " recognized as REPORTING");

                    // Reporting tickets use the mapped value untrimmed, so a value ending in "+"
                    // names a folder that includes the "+".
                    if(Directory.Exists(path))
                    File.Copy(fileName, path + "\\" + new FileInfo(fileName).Name, true);
                }

            }
            catch (SystemException e)
            {
                logger.Error("HOT - "+e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any ticket type other than booking or reporting returns false, which keeps its file for
        /// the next run.
        /// </summary>
        public bool HandleIncomingTicket(PARISTicket ticket)
        {
            if(ticket.TicketMessageType== TicketType.Booking)
                return UpdateStudy(ticket);
            if (ticket.TicketMessageType == TicketType.Reporting)
                return InsertReports(ticket);

            return false;
        }

        private bool InsertReports(PARISTicket ticket)
        {
            var saveResult = true;

            // Decryption has to happen before reportInfo.ReportContent is written to disk below.
            if (ticket.IsEncrypted)
                ticket.DecryptMe();

            using (var session = NHibernateSession.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {

                    var studies = session
                  .QueryOver<TblStudies>()
                  .Where(x => x.StudyUID == ticket.Study.StudyUID)
                  .List();

                    // Only the first matching study is used, both for its archive and for the
                    // status update.
                    if (studies.Count > 0)
                    {
                        logger.Trace("Found " + studies.Count + " studies for : " + ticket.Study.StudyUID);

                        var paths = session
                      .QueryOver<TblArchivePathes>()
                      .Where(x => x.ArchiveID == studies[0].FKeyArchiveID1).List();

                        if (paths.Count > 0)
                        {

                            var basePath = "";
                            // The local archive path wins if it exists, and the UNC path is the
                            // fallback. If neither exists, basePath stays empty and dir becomes
                            // "\" + StudyDirectory1 + "\".
                            if(!string.IsNullOrEmpty(paths[0].ArchivePath) && Directory.Exists(paths[0].ArchivePath))
                            {
                                basePath = paths[0].ArchivePath;
                            }
                            else if (!string.IsNullOrEmpty(paths[0].ArchiveUNC) && Directory.Exists(paths[0].ArchiveUNC))
                            {
                                basePath = paths[0].ArchiveUNC;
                            }


                            // Example: ArchivePath "D:\Archive" and StudyDirectory1 "2021\ABC"
                            // give "D:\Archive\2021\ABC\", and the trailing separator matters to
                            // GetReportFilePath.
                            var dir = basePath + @"\" + studies[0].StudyDirectory1 + @"\";
                            logger.Trace("Study path found: " + dir);

                            foreach (var reportInfo in ticket.Report)
                            {
                                try
                                {
                                    // WriteAllBytes overwrites an existing file. A name that
                                    // leaves dir throws IOException, which marks the ticket as
                                    // failed but lets the other reports proceed; any other
                                    // exception type leaves this method.
                                    File.WriteAllBytes(GetReportFilePath(dir, reportInfo.ReportFileName), reportInfo.ReportContent);
                                    // The existing document is matched by file name alone, not by
                                    // study.
                                    var doc = session.Query<TblDocuments>().Where(x => x.DocFilename==reportInfo.ReportFileName).FirstOrDefault();
                                    if (doc == null)
                                    {
                                        doc = new TblDocuments
                                        {
                                            DocDatum = ticket.MessageDate,
                                            DocFilename = reportInfo.ReportFileName,
                                            DocTitle = reportInfo.ReportTitle,
                                            FKeyStudyID = studies[0].StudyID,
                                            Status = 4,
                                            Typist = ticket.Study.ReportingSite
                                        };

                                        

                                        // New documents take their key from GetNewID, which is
                                        // keyed by table name, and get Status 4 with the reporting
                                        // site as Typist.
                                        doc.DocID = Convert.ToInt32(GetNewID(doc, session));
                                        session.Save(doc);
                                        logger.Trace("New document save attempt under id: " + doc.DocID);

                                    }
                                    else
                                    {
                                        doc.DocDatum = ticket.MessageDate;
                                        session.SaveOrUpdate(doc);
                                        logger.Trace(doc.DocFilename + " already exists. Overwritten with doc date updated.");
                                    }
                                }
                                catch (IOException e)
                                {
                                    saveResult = false;
                                    logger.Error(e.Message);
                                }
                            }

                            studies[0].InOut = 1;
                            // Example: a ticket status of 1 or 2 becomes 3, a status of 5 stays 5,
                            // and null stays null, so the study status is at least 3 whenever one
                            // is given.
                            studies[0].FKeyStatusID = ticket.Study.LocalStudyStatus < 3 && ticket.Study.LocalStudyStatus != null? 3: ticket.Study.LocalStudyStatus;
                            session.Update(studies[0]);
                            try
                            {
                                // commit transaction
                                transaction.Commit();
                            }
                            catch (NHibernate.ADOException e)
                            {
                                // rollback transaction
                                transaction.Rollback();
                                logger.Error("Transaction commit failed!");
                                logger.Error(e.Message);

                                // A failed commit returns false, so the ticket is retried and its
                                // report files are written again.
                                saveResult = false;
                            }
                            logger.Trace("Set InOut=1 for the study");
                            logger.Trace("Transcation committed.");

                        }
                        else
                        {
                            logger.Info("No archive path found for study :" + ticket.Study.StudyUID);
                            saveResult = false;
                        }

                    }
                    else
                    {
                        logger.Info("No study found for uid: " + ticket.Study.StudyUID);
                        saveResult = false;
                    }
                }
            }
            return saveResult;
        }

        /// <summary>
        /// Returns false only when the study UID is unknown. A known, non-urgent study changes
        /// nothing, and the transaction is disposed without a commit.
        /// </summary>
        private bool UpdateStudy(PARISTicket ticket)
        {

            using (var session = NHibernateSession.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var studies = session
                    .QueryOver<TblStudies>()
                    .Where(x => x.StudyUID == ticket.Study.StudyUID)
                    .List();

                    if (studies.Count == 0)
                    {
                        transaction.Rollback();
                        return false;
                    }
                   
                    if (ticket.Study.IsUrgent)
                    {
                        studies[0].Statim = 1;
                        session.Update(studies[0]);
                        transaction.Commit();
                    }
                }
            }
            return true;
        }

        private bool InsertBooking(PARISTicket ticket)
        {
            var saveResult = true;

            using (var session = NHibernateSession.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    TblPatienten pat = null;

                    var aets = session
                        .QueryOver<TblDicomAETs>()
                        .Where(x => x.AET==DefaultReportingAET)
                        .List();

                    var patient = session
                        .QueryOver<TblPatienten>()
                        .Where(x => x.PATID1 == ticket.Patient.PatientID && x.PATNachname == ticket.Patient.LastName)
                        .List();

                    if (patient.Count == 0)
                    {
                        logger.Info("Adding patient: " + ticket.Patient.LastName + ", " + ticket.Patient.FirstName);

                        pat = new TblPatienten
                        {
                            PATID1 = ticket.Patient.PatientID,
                            PATNachname = ticket.Patient.LastName,
                            PATVorname = ticket.Patient.FirstName,
                            PATGebDatum = ticket.Patient.DOB,
                            PATGeschlecht = ticket.Patient.Sex
                        };

                        pat.PATID = Convert.ToInt32(GetNewID(pat, session));
                        session.Save(pat);
                    }
                    else
                    {
                        pat = patient[0];
                    }

                    if (aets.Count > 0)
                    {
                        TblTermine terminModelitem = new TblTermine
                        {
                            FKeyAETID = aets[0].AETID,
                            FKeyPATID = pat.PATID,
                            FKStatusID = 0,
                            TerminDauer =ticket.Study.NumberOfImages,
                            StudyInstanceUID = ticket.Study.StudyUID,
                            TerminDatum = DateTime.Today,
                            TerminZeit = ticket.Booking.BookingStart,
                            TerminZeitEnd=ticket.Booking.BookingEnd,
                            AccessionNumber=ticket.Booking.Comments,
                            RequestedProcedurePriority=ticket.Study.IsUrgent?"STAT":"ROUTINE"
                        };
                        session.Save(terminModelitem);

                    }
                    else
                    {
                        logger.Info("Could not find default reporting statin AET: "+DefaultReportingAET);
                        saveResult = false;
                    }

                    try
                    {
                        // commit transaction
                        transaction.Commit();
                        logger.Info("New termine item has been added for patient: " + ticket.Patient.LastName + ", " + ticket.Patient.FirstName);

                    }
                    catch (NHibernate.ADOException e)
                    {
                        // rollback transaction
                        transaction.Rollback();
                        logger.Error("Transaction commit failed!");
                        logger.Error(e.Message);

                        saveResult = false;
                    }
                }
            }

            return saveResult;
        }


        private static string GetReportFilePath(string dir, string fileName)
        {
            // baseDir keeps the trailing separator from dir, so the prefix test accepts only paths
            // inside that folder and not a sibling such as "...\ABC2".
            var baseDir = Path.GetFullPath(dir);
            // Example: dir "D:\A\S\" with name "..\x.pdf" resolves to "D:\A\x.pdf", which fails
            // the prefix test. An absolute name replaces the base in Path.Combine and is rejected
            // the same way.
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Report file name " + fileName + " is outside the study directory " + baseDir);
            return fullPath;
        }

        /// <summary>
        /// The executor issues the key from the entity's table name; the entity does not need to be
        /// saved before this call.
        /// </summary>
        static object GetNewID(object entity, NHibernate.ISession session)
        {
            var methodExecutor = NHibernateSession.CreateExecutor(session);
            return methodExecutor.GetNewID(GetTableName(entity, session));
        }

        static string GetTableName(object entity, NHibernate.ISession session)
        {
            // The persister is looked up from the entity instance itself, and its root table name
            // is lower-cased before it is used as the key.
            return ((NHibernate.Persister.Entity.AbstractEntityPersister)
                (session.GetSessionImplementation().GetEntityPersister(null, entity))).RootTableName.ToLower();
        }

        /// <summary>
        /// Map clinical reporting sites to folder
        /// Set last char to "+" for EnqueueDicomStudy destination after folder move
        /// </summary>
        private void GetReportingPathMap()
        {
            var mapFile = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\sitemap.txt";

            if (!File.Exists(mapFile))
                return;
            var mapdata = File.ReadAllLines(mapFile);
            foreach (var mapLine in mapdata)
            {
                try
                {
                    // A line without "|" throws IndexOutOfRangeException, and a repeated site
                    // throws ArgumentException. Both are swallowed, so the first entry for a site
                    // wins.
                    var mapped = mapLine.Split("|".ToCharArray());
                    if(!mapped[0].StartsWith("*/"))
                        _reportingToBridgePathMap.Add(mapped[0], mapped[1]);
                }
                catch {
                    
                }
            }
        }

        #region Enqueue DICOM
        /// <summary>
        /// With priors, every study whose patient key matches is queued. So is every study whose
        /// patient has the same last name (ignoring case), a first name starting with this one
        /// (e.g. "ANNA" matches "Anna-Maria") and the same birth date.
        /// </summary>
        private void EnqueueDicomStudy(int studyID, int destinationAetID, bool withPriors)
        {
            if (!withPriors)
            {
                EnqueueDicomStudy(studyID, destinationAetID);
                return;
            }

            using (var session = NHibernateSession.OpenSession())
            {
                var tempStudy = session.Get<TblStudies>(studyID);
                // An unknown study ID queues nothing, not even the study itself.
                if (tempStudy == null)
                    return;

                var results = session.Query<TblStudies>().Where(x => x.FKeyPATID == tempStudy.FKeyPATID || 
                                                                    (x.Patient.PATNachname.ToUpper()==tempStudy.Patient.PATNachname.ToUpper() && 
                                                                    x.Patient.PATVorname.ToUpper().StartsWith(tempStudy.Patient.PATVorname.ToUpper()) &&
                                                                    x.Patient.PATGebDatum == tempStudy.Patient.PATGebDatum)).ToList();

                // The results include the requested study itself, since it matches its own patient
                // key, hence the minus one.
                logger.Trace("Found "+(results.Count-1)+" prior studies for patient "+tempStudy.Patient.PATNachname);
                foreach (var study in results)
                {
                    EnqueueDicomStudy(study.StudyID, destinationAetID);
                }
            }

        }
        private void EnqueueDicomStudy(int studyID, int destinationAetID)
        {
            // Queue entries sit directly in DicomQueue, and the subfolder "<StudyUID>_<AETID>"
            // holds copies that mark what was queued for that destination.
            var queueDir = TicketOutGoingPath + "\\DicomQueue\\";

            using (var session = NHibernateSession.OpenSession())
            {
                var destinationAet = session.Get<TblDicomAETs>(destinationAetID);
                if (destinationAet == null)
                {
                    logger.Error("AET ID: " + destinationAetID + " not found in database");
                    return;
                }
                var study = session.Get<TblStudies>(studyID);
                if (study == null)
                    return;

                // The destination subfolder is created before the archive lookup, so it exists
                // even when the study has no archive and nothing is queued.
                if (!Directory.Exists(queueDir+study.StudyUID + "_" + destinationAet.AETID))
                {
                    Directory.CreateDirectory(queueDir + study.StudyUID + "_" + destinationAet.AETID);
                }


                var archivePathInfo = session.Get<TblArchivePathes>(study.FKeyArchiveID1);
                if (archivePathInfo == null)
                    return;

                var basePath = "";
                if (!string.IsNullOrEmpty(archivePathInfo.ArchivePath) && Directory.Exists(archivePathInfo.ArchivePath))
                {
                    basePath = archivePathInfo.ArchivePath;
                }
                else if (!string.IsNullOrEmpty(archivePathInfo.ArchiveUNC) && Directory.Exists(archivePathInfo.ArchiveUNC))
                {
                    basePath = archivePathInfo.ArchiveUNC;
                }

                var studyPath = basePath + @"\" + study.StudyDirectory1 + @"\";
                var files = new FileInfo[0];

                if (SendImagesOnlyOnce)
                {
                    // This lists the subfolder created above, so it exists here; its file names
                    // are the images already queued for this destination.
                    var sentFiles = new DirectoryInfo(TicketOutGoingPath + "\\DicomQueue\\" + study.StudyUID + "_" + destinationAet.AETID).GetFiles();
                    var sentFileNames = sentFiles.Select(x => x.Name).ToArray();


                    // Only the top level of the study folder is scanned, so images in nested
                    // folders are never queued.
                    files = new DirectoryInfo(studyPath)
                        .GetFiles("*.*", SearchOption.TopDirectoryOnly)
                        .Where(x => _filesToSearch.Contains(x.Extension.ToLower()) 
                                    && !sentFileNames.Contains(x.Name)).ToArray();
                }
                else
                {
                    files = new DirectoryInfo(studyPath)
                   .GetFiles("*.*", SearchOption.TopDirectoryOnly)
                   .Where(x => _filesToSearch.Contains(x.Extension.ToLower())).ToArray();
                }


                foreach (var file in files)
                {
                    // Each queue file holds four lines: the image's full path, the AET title, the
                    // address and the port.
                    string[] infos = { file.FullName, destinationAet.AET, destinationAet.IPAdress, destinationAet.IPPort.ToString() };
                    // An existing queue file keeps its content, but the copy below still records
                    // the image as queued for this destination.
                    if(!File.Exists(queueDir + file.Name))
                    File.WriteAllLines(queueDir + file.Name, infos);

                    File.Copy(queueDir + file.Name, queueDir + study.StudyUID + "_" + destinationAet.AETID+"\\"+ file.Name,true);
                }

                using (var transaction = session.BeginTransaction())
                {
                    // The study moves to status 2 after queuing, even when no image was queued.
                    study.FKeyStatusID = 2;
                    try
                    {
                        session.Update(study);
                        transaction.Commit();
                    }
                    catch (SystemException e)
                    {
                        transaction.Rollback();
                        logger.Error(e.Message);
                    }
                }
            }

        }


        /// <summary>
        /// Walks each "&lt;StudyUID&gt;_&lt;AETID&gt;" subfolder, finds images added to the study
        /// folder since it was queued, and queues them again without priors.
        /// </summary>
        public void HandleAdditionalImages()
        {
            var addQueue = TicketOutGoingPath + "\\DicomQueue";
            // This throws if DicomQueue is missing, which is why InitMe creates it.
            var studyUIDDirs = new DirectoryInfo(addQueue).GetDirectories();

            using (var session = NHibernateSession.OpenSession())
            {
                foreach (var di in studyUIDDirs)
                {
                    var sentFileNames = di.GetFiles().Select(x => x.Name).ToArray();


                    var study = session
                    .QueryOver<TblStudies>()
                    .Where(x => x.StudyUID == di.Name.Split("_".ToCharArray())[0]).List().FirstOrDefault();
                    if (study != null)
                    {
                        var path = session.QueryOver<TblArchivePathes>().Where(x => x.ArchiveID == study.FKeyArchiveID1).List().FirstOrDefault();
                        var basePath = "";
                        // The null-conditional access covers a study whose archive row is missing;
                        // basePath then stays empty.
                        if (!string.IsNullOrEmpty(path?.ArchivePath) && Directory.Exists(path.ArchivePath))
                        {
                            basePath = path.ArchivePath;
                        }
                        else if (!string.IsNullOrEmpty(path?.ArchiveUNC) && Directory.Exists(path.ArchiveUNC))
                        {
                            basePath = path.ArchiveUNC;
                        }

                        var dir = basePath + @"\" + study.StudyDirectory1 + @"\";
                        // A study folder that is missing or unreachable has no new images this time.
                        var files = !Directory.Exists(dir) ? new FileInfo[0] : new DirectoryInfo(dir)
                        .GetFiles("*.*", SearchOption.TopDirectoryOnly)
                        .Where(x => _filesToSearch.Contains(x.Extension.ToLower()) 
                        && !sentFileNames.Contains(x.Name))
                        .ToArray();

                        if (files.Length > 0)
                        {
                            try
                            {
                                // A subfolder name without "_" or with a non-numeric AET part
                                // throws here. The exception is logged and the remaining
                                // subfolders are still processed.
                                EnqueueDicomStudy(study.StudyID, Convert.ToInt32(di.Name.Split("_".ToCharArray())[1]), false);
                            }catch(SystemException e)
                            {
                                logger.Error(e.Message);
                            }
                        }

                        // Example: a subfolder last written 25 hours ago is deleted with its
                        // contents, which ends both the re-check and the record of what was
                        // queued.
                        if (di.LastWriteTime.AddDays(1) < DateTime.Now)
                            di.Delete(true);
                    }
                }
            }

        }

        #endregion

        private void EnqueueDicomFile(string studyUID, string destinationAet)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                var aets = session
                .QueryOver<TblDicomAETs>()
                .Where(x => x.AET == destinationAet)
                .List();

                if (aets.Count == 0)
                {
                    logger.Error("AET: " + destinationAet + " not found in database");
                    return;
                }

                var studies = session
                .QueryOver<TblStudies>()
                .Where(x => x.StudyUID == studyUID)
                .List();

                if (studies.Count > 0)
                {
                    var paths = session
                    .QueryOver<TblArchivePathes>()
                    .Where(x => x.ArchiveID == studies[0].FKeyArchiveID1).List();

                    if (paths.Count > 0)
                    {
                        var basePath = "";
                        if (!string.IsNullOrEmpty(paths[0].ArchivePath) && Directory.Exists(paths[0].ArchivePath))
                        {
                            basePath = paths[0].ArchivePath;
                        }
                        else if (!string.IsNullOrEmpty(paths[0].ArchiveUNC) && Directory.Exists(paths[0].ArchiveUNC))
                        {
                            basePath = paths[0].ArchiveUNC;
                        }

                        var dir = basePath + @"\" + studies[0].StudyDirectory1 + @"\";
                        var files = new DirectoryInfo(dir)
                            .GetFiles("*.*", SearchOption.TopDirectoryOnly)
                            .Where(x => _filesToSearch.Contains(x.Extension)).ToArray();


                        foreach (var file in files)
                        {
                            string[] infos = { file.FullName, aets[0].AET, aets[0].IPAdress, aets[0].IPPort.ToString() };
                            if (!File.Exists(TicketOutGoingPath + "\\DicomQueue\\" + file.Name))
                            {
                                File.WriteAllLines(TicketOutGoingPath + "\\DicomQueue\\" + file.Name, infos);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw map value, including any trailing "+". Null means the site is unmapped.
        /// </summary>
        private string GetPath(string reportingAET)
        {
            return _reportingToBridgePathMap.ContainsKey(reportingAET) ? _reportingToBridgePathMap[reportingAET] : null;
        }


        private void InitMe()
        {
            // The map has to be loaded before any outgoing ticket reaches GetPath.
            GetReportingPathMap();
            if (!Directory.Exists(TicketOutGoingPath + "\\DicomQueue"))
                Directory.CreateDirectory(TicketOutGoingPath + "\\DicomQueue");
        }

        private void AddEnqueuedStudyToLog(string studyUID)
        {
            using (var stream = new StreamWriter(TicketOutGoingPath + "\\Processing.log", true))
            {
                stream.WriteLine(studyUID);
            }
        }


    }
}
