/*
 * Holds one call result row: an identity key and its name.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable]
    public class Ch_TblCallResult
    {
        public virtual int CallResultID { get; set; }
        public virtual string CallResultName { get; set; }
    }
}
