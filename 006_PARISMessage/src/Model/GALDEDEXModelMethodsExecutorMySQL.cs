using System;
using System.Collections;
using System.Collections.Generic;

namespace PARISMessage.Model
{
    /// <summary>
    /// MySQL variant of the executor; it calls the same stored procedures with "call name (?)"
    /// syntax instead of "exec".
    /// </summary>
    public class GALDEDEXModelMethodsExecutorMySQL : ISSTBWModelMethodsExecutor
    {
        /// <summary>
        /// Übergebene Session wird privat gespeichert
        /// </summary>
        /// <param name="session"></param>
        private NHibernate.ISession session;
        /// <summary>
        /// The session is kept for the executor's whole lifetime, so the caller must keep it open
        /// while methods are called.
        /// </summary>
        public GALDEDEXModelMethodsExecutorMySQL(NHibernate.ISession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Ermitteln des NewID Wertes für eine Tabelle
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public object GetNewID2(string table)
        {
            // Any "dbo." prefix is removed, so "dbo.tblBag" and "tblBag" both ask for the next ID
            // of the same table.
            IList rows = session.GetNamedQuery("GetNewID").SetParameter(0, table.Replace("dbo.", "")).List();
            // An empty or multi-row result gives 0, so callers must treat 0 as "no ID obtained".
            if (rows.Count != 1)
                return 0;
            return rows[0];
        }

        /// <summary>
        /// Ermitteln des NewID Wertes für eine Tabelle
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public object GetNewID(string table)
        {

            IList rows = session.CreateSQLQuery("call GetNewID (?)").SetParameter(0, table.Replace("dbo.", "")).List();
            if (rows.Count != 1)
                return 0;
            return rows[0];
        }

        /// <summary>
        /// Ermitteln des nächsten freien Zeitfensters
        /// </summary>
        /// <param name="aetId"></param>
        /// <param name="fromDate"></param>
        /// <param name="timeSlotWidth"></param>
        /// <returns></returns>
        public DateTime GetFreeSlot(int aetId, DateTime fromDate, int timeSlotWidth)
        {
            // Only the first row is read; an empty result throws, and a row that is not an object
            // array makes row null.
            object[] row = session.CreateSQLQuery("call GetNextFreeSlot (?, ?, ?)").SetInt32(0, aetId).SetDateTime(1, fromDate).SetInt32(2, timeSlotWidth).List()[0] as object[];
            // The columns are read as year, month, day, hour and minute with seconds set to zero,
            // e.g. 2024,3,5,14,30 gives 14:30:00.
            return new DateTime(Convert.ToInt32(row[0]), Convert.ToInt32(row[1]), Convert.ToInt32(row[2]), Convert.ToInt32(row[3]), Convert.ToInt32(row[4]), 0);
        }

        public IList GetStatData1(DateTime start, DateTime end)
        {
            return session.CreateSQLQuery("call GetStatData1 (?, ?)").SetDateTime(0, start).SetDateTime(1, end).List();
        }

        public IList GetBillingData(DateTime start, DateTime end)
        {
            return session.CreateSQLQuery("call RIS_GetReadCases (?, ?)").SetDateTime(0, start).SetDateTime(1, end).List();
        }

    }
}
