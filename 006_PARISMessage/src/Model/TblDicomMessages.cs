/*
 * Serializable record pairing a message ID with its text; Changed starts true, so a new instance
 * counts as changed until code clears it.
 */
using System;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDicomMessages
    {
        #region Constructor

         public TblDicomMessages()
         {
             this.Changed = true;
         }
         #endregion

        #region Entity Properties
         
         public virtual int MsgID { get; set; }
         public virtual string Message { get; set; }
         public virtual bool Changed { get; set; }
       
        #endregion
    }
}
