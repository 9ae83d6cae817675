/*
 * Holds one row of the call worklist view with customer contact, status and practice keys; every
 * member is virtual so NHibernate can lazily proxy it.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class ChVwCallWorklist
    {
        public virtual Nullable<System.DateTime> ScheduledDate { get; set; }

        public virtual Nullable<int> FK_CustomerID { get; set; }

        public virtual string Phone { get; set; }

        public virtual string MobilePhone { get; set; }

        public virtual string CustomerName { get; set; }

        public virtual int CallWorklistID { get; set; }

        public virtual Nullable<bool> IsDone { get; set; }

        public virtual Nullable<int> FK_UserID { get; set; }

        public virtual Nullable<int> FK_Status1ID { get; set; }

        public virtual Nullable<int> FK_Status2ID { get; set; }

        public virtual string CustomerFirstName { get; set; }

        public virtual string CustomerLastName { get; set; }

        public virtual string CustomerTitle { get; set; }

        public virtual Nullable<int> Level { get; set; }

        public virtual Nullable<bool> IsAlarm { get; set; }

        public virtual Nullable<int> FK_PraxisID { get; set; }

        /// <summary>
        /// Returns FK_PraxisID unless FK_CustomerTypeID is 3, where a missing FK_PraxisID falls
        /// back to FK_CustomerID: type 3, practice null, customer 42 gives 42, and a null type
        /// counts as not 3. The setter discards values, and the map does not bind this property to
        /// a column.
        /// </summary>
        public virtual Nullable<int> PraxisIDForDisplay { get { return this.FK_CustomerTypeID != 3 ? this.FK_PraxisID : (this.FK_PraxisID ?? this.FK_CustomerID); } set { } }

        public virtual Nullable<int> FK_CustomerTypeID { get; set; }
    }
}
