using System;
using System.Collections;

namespace PARISMessage.Model
{
    /// <summary>
    /// The stored procedures of the database, one executor per database kind.
    /// </summary>
    public interface ISSTBWModelMethodsExecutor
    {
        object GetNewID2(string table);
        object GetNewID(string table);
        DateTime GetFreeSlot(int aetId, DateTime fromDate, int timeSlotWidth);
        IList GetStatData1(DateTime start, DateTime end);
        IList GetBillingData(DateTime start, DateTime end);
    }
}
