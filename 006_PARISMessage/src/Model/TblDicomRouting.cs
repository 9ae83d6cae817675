/*
 * Serializable routing entry that ties a routing AET, a calling AET and a routing type together by
 * integer foreign keys, with a value, a priority and a validity period; Changed starts true.
 */
using System;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDicomRouting
    {
        #region Constructor

         public TblDicomRouting()
         {
             this.Changed = true;
         }
         #endregion

        #region Entity Properties
         
         public virtual int RoutingID { get; set; }
         public virtual int FKeyRoutingAETID { get; set; }
         public virtual int FKeyCallingAETID { get; set; }
         public virtual int FKeyRoutingTypeID { get; set; }
         public virtual string RoutingValue { get; set; }
         public virtual DateTime RoutingBegin { get; set; }
         /// <summary>
         /// Only the end may be null, which leaves the period open-ended.
         /// </summary>
         public virtual DateTime? RoutingEnd { get; set; }
         public virtual int RoutingPriority { get; set; }
         public virtual bool Changed { get; set; }
       
        #endregion
    }
}
