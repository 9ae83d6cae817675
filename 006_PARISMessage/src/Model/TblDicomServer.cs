/*
 * Serializable record of an AE name and alias with IP address, port and two flags; the constructor
 * sets PATID1Unique and Zip to false, which is also the bool default.
 */
using System;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDicomServer
    {
        #region Constructor

         public TblDicomServer()
         {
             this.PATID1Unique = false;
             this.Zip = false;
         }
         #endregion

        #region Entity Properties
         public virtual string AEName { get; set; }
         public virtual string AEAlias { get; set; }
         public virtual string IPAdress { get; set; }
         public virtual int IPPort { get; set; }
         public virtual bool PATID1Unique { get; set; }
         public virtual bool Zip { get; set; }
       
        #endregion
    }
}
