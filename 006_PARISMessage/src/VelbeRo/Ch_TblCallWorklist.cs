/*
 * Holds one writable call worklist row, whose members are a subset of those ChVwCallWorklist reads
 * from the view, with every value except the key nullable.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblCallWorklist
    {
        public virtual int CallWorklistID { get; set; }
        public virtual Nullable<int> FK_CustomerID { get; set; }
        public virtual Nullable<System.DateTime> ScheduledDate { get; set; }
        public virtual Nullable<int> FK_UserID { get; set; }
        public virtual Nullable<bool> IsDone { get; set; }
        public virtual Nullable<int> Level { get; set; }
        public virtual Nullable<bool> IsAlarm { get; set; }
    }
}
