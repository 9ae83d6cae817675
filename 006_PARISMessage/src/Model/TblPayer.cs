/*
 * A serializable payer record: an integer PayerID plus name, address and contact strings. All
 * members are virtual so proxy-based loading can override them.
 */
using System;

namespace PARISMessage.Model
{
    [Serializable]
    public class TblPayer
    {
        public TblPayer() { }

        public virtual int PayerID { get; set; }
        public virtual string Name { get; set; }
        public virtual string StreetAddress { get; set; }
        public virtual string State { get; set; }
        public virtual string ZipCode { get; set; }
        public virtual string Email { get; set; }
        public virtual string Phone { get; set; }
        public virtual string City { get; set; }
        public virtual string Fax { get; set; }
    }
}
