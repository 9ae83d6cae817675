/*
 * Serializable record keyed by AETID that stores an AET string with its IP address and port, a
 * calling-side AET and host name, a modality name, type and location, a received-images count,
 * twelve boolean flags and optional work-time settings. Only the constructor holds logic.
 */
using System;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDicomAETs
    {
        #region Entity Properties

        public TblDicomAETs()
        {
            // All twelve bool flags are set explicitly; only Changed starts true, and the others
            // start false, which equals the bool default anyway.
            this.AETSiemens = false;
            this.AETDicomForward = false;
            this.AETHTMLForward = false;
            this.AETOverWrite = false;
            this.StoreOnly = false;
            this.QROnly = false;
            this.Changed = true;
            this.InternalID = false;
            this.ForwardNewOnly = false;
            this.UserManagement = false;
            this.WLSendOnce = false;
            this.AgentForward = false;
        }

        public virtual int AETID { get; set; }
        public virtual string AET { get; set; }
        public virtual string IPAdress { get; set; }
        /// <summary>
        /// IPPort is a plain int, so an unset port reads as 0 rather than null.
        /// </summary>
        public virtual int IPPort { get; set; }
        public virtual string CallingAET { get; set; }
        public virtual string CallingHostName { get; set; }
        public virtual bool AETSiemens { get; set; }
        public virtual bool AETDicomForward { get; set; }
        public virtual bool AETHTMLForward { get; set; }
        public virtual bool AETOverWrite { get; set; }
        public virtual string ModalityName { get; set; }
        public virtual string ModalityType { get; set; }
        public virtual string ModalityLocation { get; set; }
        public virtual double? ReceivedImages { get; set; }
        public virtual bool StoreOnly { get; set; }
        public virtual bool QROnly { get; set; }
        public virtual bool Changed { get; set; }
        public virtual bool InternalID { get; set; }
        public virtual bool ForwardNewOnly { get; set; }
        public virtual bool UserManagement { get; set; }
        public virtual bool WLSendOnce { get; set; }
        /// <summary>
        /// StandardExamTime and WorkDays are nullable ints, while WorkStart and WorkEnd are free
        /// strings whose format nothing here checks.
        /// </summary>
        public virtual int? StandardExamTime { get; set; }
        public virtual string WorkStart { get; set; }
        public virtual string WorkEnd { get; set; }
        public virtual int? WorkDays { get; set; }
        public virtual bool AgentForward { get; set; }

        #endregion
    }
}
