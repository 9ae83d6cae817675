/*
 * Holds one how-to row: a title, two text entry keys, one of them for the solution, a product key
 * and a creation date, all but the key nullable.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblHowto
    {
        public virtual int HowToID { get; set; }
        public virtual string Title { get; set; }
        public virtual Nullable<int> FK_TextEntryID { get; set; }
        public virtual Nullable<int> FK_TextEntryID_Solution { get; set; }
        public virtual Nullable<int> FK_ProductID { get; set; }
        public virtual Nullable<System.DateTime> DateCreated { get; set; }
    }
}
