/*
 * Holds one notification row: an integer key, a user name string and a nullable service call key.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblNotification
    {
        public virtual int ID { get; set; }
        public virtual string FK_NotificationForUserName { get; set; }
        public virtual Nullable<int> FK_ServiceCallID { get; set; }
    }
}
