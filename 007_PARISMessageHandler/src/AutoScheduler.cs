/*
 * Books unassigned studies onto reporting stations by creating appointment rows and writing
 * booking tickets. DoAutoAssignment drives everything: ReadRules rebuilds the per-station rules
 * and the station list that later steps read. For each study, GetMatchingNodes picks stations
 * whose rule fits and is on duty now, and ChooseAet takes the least loaded of them.
 * GetNextFreeSlot then finds a time, and CreateTermineEntry stores the appointment and marks the
 * study. The appointment is written as a ticket file into the outgoing folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using NHibernate;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Criterion;
using PARISMessage;
using PARISMessage.Model;

namespace PARISMessageHandler
{
    using System.Text;

    public class AutoScheduler : IAutoScheduler
    {
        /// <summary>
        /// Rules keyed by station AET, taken from the rule file name without its extension; cleared
        /// and reloaded on every ReadRules call.
        /// </summary>
        private Dictionary<string, Rule> rules = new Dictionary<string, Rule>();
        private static Logger logger = LogManager.GetLogger("message");
        /// <summary>
        /// Filled by CreateRuleFiles; ReadRules, ChooseAet and CreateTermineEntry all read it, so
        /// ReadRules must run before them.
        /// </summary>
        private IList<TblDicomAETs> _reportingNodes;
        private static string DefaultReportingStation = TicketHandler.DefaultReportingAET;
        private static string RulesPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Rules\\";
        public static bool DoAutoSchedule = false;
        public static int DaysBackStudyDate = 14;
        /// <summary>
        /// Appointment length in minutes, also the grid that slot start times are rounded up to.
        /// </summary>
        private static short TimeSlotWidth = 10;

        public void DoAutoAssignment()
        {
            // Runs before the DoAutoSchedule check, so rule files for new stations are created
            // even while auto scheduling is off.
            ReadRules();
            if (!DoAutoSchedule)
                return;
            var listOfStudies = GetStudiesNotAssigned(DaysBackStudyDate);

            logger.Trace($"{listOfStudies.Count} unassigned studies found");

           
            foreach (var study in listOfStudies)
            {
                // creating a list of matching nodes by the 1st preference return station
                var aetnodesMatched = GetMatchingNodes(study);
                if (aetnodesMatched.Count == 0)
                {
                    aetnodesMatched.Add(DefaultReportingStation);
                }
                // Yields 0 when no station id could be determined; the study then stays unassigned
                // until a later run.
                var aetIdToBook = ChooseAet(aetnodesMatched);
                if (aetIdToBook == 0)
                    continue;
                // Example: if the free slot query returns 09:03:20, the booking starts at
                // 09:10:00.
                var slotStart = GetNextFreeSlot(aetIdToBook);
                var termine = CreateTermineEntry(study, slotStart, aetIdToBook);
                PARISTicket terminBookingData = PARISTicket.CreateBookingTicket(termine);

                if (terminBookingData != null)
                {
                    // The ticket is serialized to XML and written as UTF-8 under its MessageId, so
                    // each ticket gets its own file in the outgoing folder.
                    byte[] tData = Encoding.UTF8.GetBytes(Utility.SerializeObject(terminBookingData));
                    if (tData != null)
                    {
                        File.WriteAllBytes(TicketHandler.TicketOutGoingPath + "\\" + terminBookingData.MessageId + ".xml", tData);

                        logger.Info("Ticket created for study " + termine.StudyInstanceUID);
                    }
                    else
                    {
                        // Removes the appointment row again inside its own transaction; the
                        // study's status is not touched here.
                        using (var session = NHibernateSession.OpenSession())
                        {
                            session.Merge(termine);
                            using (var tr = session.BeginTransaction())
                            {
                                session.Delete(termine);

                                {
                                    try
                                    {
                                        tr.Commit();
                                        logger.Error("Ticket could not be created for study " + termine.StudyInstanceUID);
                                    }
                                    catch (SystemException E)
                                    {
                                        tr.Rollback();
                                        logger.Error("Exception deleting termine entry: " + termine.TerminID + "." + E.Message);
                                    }

                                }

                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Only files named after a current reporting node are loaded, so rule files for removed
        /// stations stay on disk but are ignored.
        /// </summary>
        private void ReadRules()
        {
            logger.Trace($"Rule read starts.");
            rules.Clear();

            //automatic assignment objects
            CreateRuleFiles();

            FileInfo[] ruleFiles = new DirectoryInfo(RulesPath).GetFiles("*.xml")
            .Where(v => _reportingNodes.Select(x => x.AET).Contains(v.Name.Replace(v.Extension, ""))).ToArray();
            
            foreach (FileInfo file in ruleFiles)
            {
                rules.Add(file.Name.Replace(file.Extension, ""), Utility.DeserializeObject<Rule>(File.ReadAllText(file.FullName)));
            }

            logger.Trace($"Found {rules.Count} rule files");
        }

        /// <summary>
        /// Creates a default rule file only for nodes that have none; existing files, including
        /// edited ones, are never overwritten. Nodes count as reporting nodes when ModalityLocation
        /// is non-empty.
        /// </summary>
        private void CreateRuleFiles()
        {
            if (!Directory.Exists(RulesPath))
                Directory.CreateDirectory(RulesPath);

            using (var session = NHibernateSession.OpenSession())
            {
                _reportingNodes = session.QueryOver<TblDicomAETs>().Where(x => x.ModalityLocation != "").List();
                var ruleFiles = new DirectoryInfo(RulesPath).GetFiles("*.xml").Select(x => x.Name.Replace(x.Extension, "")).ToArray();
                foreach (var node in _reportingNodes.Where(x => ruleFiles.Contains(x.AET) == false).ToList())
                {
                    // The default rule accepts any origin and modality and covers 00:00 to 23:59
                    // every day.
                    var rule = new Rule
                    {
                        StudyOrigin = "ANY",
                        Modality = "ANY",
                        WorkingPlan = new WeeklyWorkingPlan()
                        {
                            Monday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Tuesday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Wednesday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Thursday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Friday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Saturday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } },
                            Sunday = new TimeInterval[] { new TimeInterval { Start = "00:00", End = "23:59" } }
                        }
                    };
                    var strFile = Utility.SerializeObject(rule);
                    File.WriteAllText(RulesPath + node.AET + ".xml", strFile);
                }
            }
        }

        /// <summary>
        /// Picks studies registered since midnight yesterday that have no status yet and whose
        /// study date is at most daysback days ago. CreateTermineEntry sets the status to 0, and
        /// that removes a study from later runs.
        /// </summary>
        private IList<TblStudies> GetStudiesNotAssigned(int daysback)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                return session.Query<TblStudies>().Where(x => x.RegisterDateTime >= DateTime.Today.AddDays(-1)
                                                              && x.FKeyStatusID == null
                                                              && x.StudyDate >= DateTime.Today.AddDays(-1 * daysback)).ToList();
            }
        }

        //returns a List of AET Nodes which match the study criteria
        private List<string> GetMatchingNodes(TblStudies study)
        {
            var listOfBookingNodes = new List<string>();
            // A rule fits when its origin equals the study's sending AET or is ANY. A study with
            // no modality passes the modality test for every rule.
            var matchingRules = rules.Where(x => x.Value.StudyOrigin == study.SendAET || x.Value.StudyOrigin == "ANY")
                .Where(x => x.Value.Modality == "ANY" ||
                (study.Modality == null || x.Value.Modality == study.Modality.Modality)).ToDictionary(x => x.Key, y => y.Value);

            // A station is on duty when any of today's intervals contains the current time.
            // Example: with the default 00:00 to 23:59 plan, at 23:59:30 no station is on duty and
            // the default station is used.
            var nodesOnDuty = matchingRules.Where(x => x.Value.WorkingPlan.GetSlotsForToday().Where(v => v.End >= DateTime.Now && v.Start <= DateTime.Now).Count() > 0).Select(z => z.Key).ToList();
            if (nodesOnDuty.Count > 0)
                listOfBookingNodes = nodesOnDuty;
            else
                listOfBookingNodes.Add(DefaultReportingStation);
            
            logger.Info($"{listOfBookingNodes.Count} matching nodes found for study {study.StudyUID}");
            return listOfBookingNodes;
        }

        //returns AetID of a least loaded AET
        private int ChooseAet(IEnumerable<string> aetsMatched)
        {
            int leastLoaded = 0;
            try
            {
                // Names not found among the reporting nodes drop out here. The default station
                // name is only booked if it is itself a reporting node.
                var matchedInAets = _reportingNodes.Where(x => aetsMatched.Contains(x.AET)).Select(x => x.AETID).ToArray();
                using (var session = NHibernateSession.OpenSession())
                {
                    var leastLoadedAet = session.QueryOver<TblTermine>()
                        .Where(Restrictions.In(Projections.Property<TblTermine>(x => x.FKeyAETID), matchedInAets))
                        .Where(Restrictions.Ge(Projections.Property<TblTermine>(x => x.TerminZeit), DateTime.Today))
                        .SelectList(list => list.SelectGroup(x => x.FKeyAETID).SelectCount(x => x.FKeyAETID)).List<object[]>().OrderBy(x => x[1]).ToList();

                    // A matched station with no appointment from today onward wins over all
                    // others, taken in node list order. Otherwise the lowest count wins. Example:
                    // ids 3 and 5 with counts 4 and 2 give 5; if 5 had no appointments it would be
                    // free and chosen directly.
                    var freeAetIds = matchedInAets.Where(x => (leastLoadedAet.Select(y => y[0]).ToList().Contains(x) == false)).ToList();
                    if (freeAetIds.Count > 0)
                    {
                        leastLoaded = Convert.ToInt32(freeAetIds[0]);
                    }
                    else
                    {
                        leastLoaded = Convert.ToInt32(leastLoadedAet[0][0]);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including an empty id list that leaves no row to index, ends up
                // here and yields 0.
                logger.Error("No reporting station could be chosen: " + e.Message);
                leastLoaded = 0;
            }
            logger.Info("Chosen: " + leastLoaded);
            return leastLoaded;
        }

        //Get next free slot for the chosen reading station
        private DateTime GetNextFreeSlot(int aetId)
        {
            var nextDTSlot = DateTime.Now;
            using (var session = NHibernateSession.OpenSession())
            {
                var galdedexMethodsExecutor = NHibernateSession.CreateExecutor(session);
                nextDTSlot = galdedexMethodsExecutor.GetFreeSlot(aetId, DateTime.Today, TimeSlotWidth);
            }
            return DateTimeCeiling(nextDTSlot, new TimeSpan(0, TimeSlotWidth, 0));
        }

        /// <summary>
        /// Rounds up to the next whole multiple of the interval measured in ticks; a value already
        /// on a boundary is returned unchanged. Example: 10 minutes with 14:21 gives 14:30, and
        /// 14:30 stays 14:30.
        /// </summary>
        private static DateTime DateTimeCeiling(DateTime dateTime, TimeSpan interval)
        {
            long remainder = dateTime.Ticks % interval.Ticks;
            return remainder != 0 ? dateTime.AddTicks(interval.Ticks - remainder) : dateTime;
        }

        private void ShiftBack<T>(T[] array)
        {
            T first = array[0];
            Buffer.BlockCopy(array, 1, array, 0, array.Length - 2);
            array[array.Length - 1] = first;
        }

        private TblTermine CreateTermineEntry(TblStudies study, DateTime start, int aetID)
        {
            using (var session = NHibernateSession.OpenSession())
            {
                using (var tr = session.BeginTransaction())
                {
                    // Merge attaches the study to this session so the status change below is saved
                    // with the appointment in the same transaction.
                    study = session.Merge(study);

                    var ret = new TblTermine
                    {
                        FKeyAETID = aetID,
                        FKeyPATID = study.FKeyPATID,
                        CurrentPatientLocation = study.SendAET,
                        FKStatusID = 0,
                        Modality = study.Modality?.Modality,
                        StudyDescription = study.StudyDescription,
                        StudyInstanceUID = study.StudyUID,
                        TerminZeit = start,
                        TerminZeitEnd = start.AddMinutes(TimeSlotWidth),
                        TerminDatum = start,
                        TerminDauer = 0
                    };

                    session.SaveOrUpdate(ret);

                    // The study is marked only when saving produced a non-zero id. A study left
                    // unmarked is picked up again on a later run.
                    if (ret.TerminID != 0) //if the insert is successful
                    {
                        study.FKeyStatusID = 0;
                        session.SaveOrUpdate(study);
                    }

                    try
                    {
                        tr.Commit();
                        // Navigation objects are filled in after the commit so the ticket builder
                        // can read patient, study and station data without a database round trip.
                        ret.Study = study;
                        ret.Patient = study.Patient;
                        ret.AET = _reportingNodes.FirstOrDefault(x => x.AETID == aetID);
                        return ret;
                    }
                    catch
                    {
                        // On a failed commit nothing is kept and the caller receives null.
                        tr.Rollback();
                        return null;
                    }
                }
            }
        }
    }



}
