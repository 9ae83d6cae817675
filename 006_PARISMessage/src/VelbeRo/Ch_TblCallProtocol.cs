/*
 * Holds one call protocol row as nullable date, key and flag values plus free protocol text, with
 * virtual members so NHibernate can proxy the class.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblCallProtocol
    {
        public virtual int CallProtocolID { get; set; }
        public virtual Nullable<System.DateTime> CallDate { get; set; }
        public virtual Nullable<int> FK_CallingUserID { get; set; }
        public virtual Nullable<int> FK_CallResultID { get; set; }
        public virtual Nullable<int> FK_CustomerID { get; set; }
        public virtual Nullable<int> FK_ProtocolFileID { get; set; }
        public virtual Nullable<bool> IncludeInCount { get; set; }
        public virtual string ProtocolText { get; set; }
    }
}
