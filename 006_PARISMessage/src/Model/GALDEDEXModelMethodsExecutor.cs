using System;
using System.Collections;
using System.Collections.Generic;

namespace PARISMessage.Model
{
    /// <summary>
    /// SQL Server variant of the executor; it calls the same stored procedures with "exec name ?"
    /// syntax.
    /// </summary>
    public class GALDEDEXModelMethodsExecutor : ISSTBWModelMethodsExecutor
    {
        /// <summary>
        /// Übergebene Session wird privat gespeichert
        /// </summary>
        /// <param name="session"></param>
        private NHibernate.ISession session;
        public GALDEDEXModelMethodsExecutor(NHibernate.ISession session)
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
            // Strips "dbo." so that qualified and unqualified table names resolve to the same key.
            IList rows = session.GetNamedQuery("GetNewID").SetParameter(0, table.Replace("dbo.","")).List();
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

            IList rows = session.CreateSQLQuery("exec GetNewID ?").SetParameter(0, table.Replace("dbo.", "")).List();
            // Anything other than exactly one row returns 0 rather than throwing.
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
            // Reads only the first result row; an empty result throws, and any other row shape
            // leaves row null.
            object[] row =  session.CreateSQLQuery("exec GetNextFreeSlot ?, ?, ?").SetInt32(0,aetId).SetDateTime(1, fromDate).SetInt32(2, timeSlotWidth).List()[0] as object[];
            // Columns 0 to 4 are year, month, day, hour and minute, and seconds are always 0.
            return new DateTime(Convert.ToInt32(row[0]), Convert.ToInt32(row[1]), Convert.ToInt32(row[2]), Convert.ToInt32(row[3]), Convert.ToInt32(row[4]),0);
        }

        public IList GetStatData1(DateTime start, DateTime end)
        {
            return session.CreateSQLQuery("exec GetStatData1 ?, ?").SetDateTime(0, start).SetDateTime(1, end).List();
        }

        public IList GetBillingData(DateTime start, DateTime end)
        {
            return session.CreateSQLQuery("exec RIS_GetReadCases ?, ?").SetDateTime(0, start).SetDateTime(1, end).List();
        }

    }
}
