/*
 * Holds the rule data that AutoScheduler reads from and writes to XML rule files, one file per
 * reporting station. A rule limits a station to a study origin and a modality, each of which may
 * be ANY, and gives its weekly working hours. GetSlotsForToday turns today's "HH:mm" intervals
 * into absolute times for the on-duty check.
 */
using System;
namespace PARISMessageHandler
{
    using System.Xml.Serialization;

    /// <summary>
    /// Holds a rule , the weekday plan and the modality and study origin the rule valid for
    /// </summary>
    public class Rule
    {
        public WeeklyWorkingPlan WorkingPlan;
        public string Modality = "ANY";
        public string StudyOrigin = "ANY";
    }

    /// <summary>
    /// A struct that holds a WeeklyWorkingPlan
    /// </summary>
    public struct WeeklyWorkingPlan
    {
   

        public TimeInterval[] Monday { get; set; }
        public TimeInterval[] Tuesday { get; set; }
        public TimeInterval[] Wednesday { get; set; }
        public TimeInterval[] Thursday { get; set; }
        public TimeInterval[] Friday { get; set; }
        public TimeInterval[] Saturday { get; set; }
        public TimeInterval[] Sunday { get; set; }

        /// <summary>
        /// Today's array must be set, since a null array makes ts.Length throw.
        /// </summary>
        public TimeIntervalDates[] GetSlotsForToday()
        {
            TimeInterval[] ts = null;

            switch (DateTime.Today.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    ts = this.Monday;
                    break;
                case DayOfWeek.Tuesday:
                    ts = this.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    ts = this.Wednesday;
                    break;
                case DayOfWeek.Thursday:
                    ts = this.Thursday;
                    break;
                case DayOfWeek.Friday:
                    ts = this.Friday;
                    break;
                case DayOfWeek.Saturday:
                    ts = this.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    ts = this.Sunday;
                    break;
            }
            TimeIntervalDates[] dateInterval = new TimeIntervalDates[ts.Length];
            for (int i = 0; i < ts.Length; i++)
            {
                // Each time must have hour and minute parts separated by a colon; any further
                // parts are ignored. Example: "08:30" becomes today at 08:30 and "23:59" becomes
                // today at 23:59.
                string[] arrayTimeStart = ts[i].Start.Split(':');
                string[] arrayTimeEnd = ts[i].End.Split(':');
                dateInterval[i] = new TimeIntervalDates
                {
                    Start = DateTime.Today.AddHours(Convert.ToInt32(arrayTimeStart[0])).AddMinutes(Convert.ToInt32(arrayTimeStart[1])),
                    End = DateTime.Today.AddHours(Convert.ToInt32(arrayTimeEnd[0])).AddMinutes(Convert.ToInt32(arrayTimeEnd[1]))
                };

            }
            return dateInterval;
        }
    }

}
