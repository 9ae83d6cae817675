/*
 * Holds one tblUntersuchung row as a plain set of virtual properties. Apart from the key UntID,
 * every field is nullable or a string, so columns missing in a row load as null instead of default
 * values. The class contains no logic and no mapping code of its own.
 */
using System;

namespace PARISMessage.Model
{
    /// <summary>
    /// An examination row; TblUntersuchungMap (TblUntersuchungMap.cs) maps it to tblUntersuchung
    /// like the other entities.
    /// </summary>
    [Serializable]
    public class TblUntersuchung
    {
        #region Constructor

        public TblUntersuchung()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The only non-nullable property here; every other value type on this class is declared
        /// nullable.
        /// </summary>
        public virtual int UntID { get; set; }

        /// <summary>
        /// A nullable int link, so an examination row may exist without a patient id.
        /// </summary>
        public virtual int? FKeyPATID1 { get; set; }

        public virtual DateTime? LTetanus { get; set; }

        public virtual string VUnters { get; set; }

        public virtual DateTime? VUntersDatum { get; set; }

        public virtual bool? AbgBehand { get; set; }

        public virtual DateTime? AbgBehandlDatum { get; set; }

        public virtual string Bemerkungen { get; set; }

        public virtual DateTime? BemerkDatum { get; set; }

        public virtual string UntBodypart { get; set; }

        public virtual bool? Unters { get; set; }

        public virtual string UntMod { get; set; }

        public virtual string UntAllergie { get; set; }

        public virtual string UntRisiko { get; set; }

        public virtual string UntMed { get; set; }

        public virtual int? MedStck { get; set; }

        public virtual string MedWann { get; set; }

        public virtual string FKDiagID { get; set; }

        public virtual string DiagSeite { get; set; }

        public virtual string DiagSicher { get; set; }

        public virtual string DiagFrei { get; set; }


        #endregion
    }
}
