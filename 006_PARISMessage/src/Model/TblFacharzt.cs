/*
 * Serializable record keyed by FArztID with eight string properties and the nullable
 * FKeyStationID1; the empty constructor sets nothing, so strings start null, the ID starts at 0
 * and the station key starts null.
 */
using System;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblFacharzt
    {
        #region Entity Properties

        public TblFacharzt()
        {
           
        }

        public virtual int FArztID { get; set; }
        public virtual string FAAnrede { get; set; }
        public virtual string FATitel1 { get; set; }
        public virtual string FATitel2 { get; set; }
        public virtual string FANachname { get; set; }
        public virtual string FAVorname { get; set; }
        public virtual string FAGebiet { get; set; }
        public virtual int? FKeyStationID1 { get; set; }
        public virtual string FADWahl { get; set; }
        public virtual string FATelefon { get; set; }
        
        #endregion
    }
}
