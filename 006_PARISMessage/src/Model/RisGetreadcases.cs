/*
 * Holds one read-case row: document id, report date, imaging site and billing type.
 */
using System;

namespace PARISMessage.Model
{
    [Serializable]
    public class RisGetreadcases
    {
        public virtual int DocID { get; set; }

        public virtual DateTime? RepDate { get; set; }

        public virtual string ImagingSite { get; set; }

        public virtual string BillingType { get; set; }


        /// <summary>
        /// Always reads 1 and ignores writes, so summing it over rows counts them.
        /// </summary>
        public virtual int ForCount { get { return 1; } set { } }
        
    }
}
