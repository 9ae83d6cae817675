/*
 * Holds one customer data sheet row: a key, the customer it belongs to, equipment and software
 * fields split into integer codes and free-text strings, call and information dates, offer data,
 * comments and flags.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblCustomerDatasheet
    {
        /// <summary>
        /// Every value except this key is nullable or a reference, so a sheet with only some fields
        /// filled can be held and stored.
        /// </summary>
        public virtual int CustomerDataSheetID { get; set; }
        public virtual Nullable<int> FK_CustomerID { get; set; }
        public virtual Nullable<int> Xraytype { get; set; }
        public virtual string Xraymake { get; set; }
        public virtual Nullable<int> DeviceType { get; set; }
        public virtual string Devicemake { get; set; }
        public virtual string PMS { get; set; }
        public virtual Nullable<int> Imagecapturesw { get; set; }
        public virtual string Othersw { get; set; }
        public virtual string Pacs { get; set; }
        public virtual Nullable<int> Generator { get; set; }
        public virtual string OtherGenerator { get; set; }
        public virtual Nullable<int> ConstancyTest { get; set; }
        public virtual string Technician { get; set; }
        /// <summary>
        /// FirstCall, SecondCall and InfoSentDate are date-time values that stay null until set.
        /// </summary>
        public virtual Nullable<System.DateTime> FirstCall { get; set; }
        public virtual Nullable<System.DateTime> SecondCall { get; set; }
        public virtual Nullable<bool> InfoSent { get; set; }
        public virtual Nullable<System.DateTime> InfoSentDate { get; set; }
        public virtual Nullable<bool> Demo { get; set; }
        public virtual string OfferNumber { get; set; }
        public virtual Nullable<bool> Offer { get; set; }
        public virtual string Comments { get; set; }
        public virtual Nullable<int> Speciality { get; set; }
        public virtual Nullable<bool> IsVETManager { get; set; }
    }
}
