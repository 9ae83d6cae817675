/*
 * Serializable entity with virtual auto-properties that holds a CPT code, its description and
 * type, five optional part code IDs and scheduling values; the constructor is its only logic.
 */
using System;
using PARISMessage.Model.Abstract;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblCPT
    {
        #region Constructor

        public TblCPT()
        {
            // Deleted and Duration are nullable, yet a new instance starts them at 0 instead of
            // null, so reads before any load see zero.
            this.Deleted = 0;
            this.Duration = 0;
        }

        #endregion

        #region Entity Properties

        public virtual int ID { get; set; }
        public virtual string CPT { get; set; }
        public virtual string Description { get; set; }
        public virtual byte? Deleted { get; set; }
        public virtual string Type { get; set; }
        public virtual int? FKPart1CodeID { get; set; }
        public virtual int? FKPart2CodeID { get; set; }
        public virtual int? FKPart3CodeID { get; set; }
        public virtual int? FKPart4CodeID { get; set; }
        public virtual int? FKPart5CodeID { get; set; }
        public virtual byte? RequiresVisiting { get; set; }
        public virtual Int16? CancellationCode { get; set; }
        public virtual int? Duration { get; set; }

        #endregion


    }
}
