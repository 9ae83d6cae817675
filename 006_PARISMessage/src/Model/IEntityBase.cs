using System;
using System.Collections.Generic;

namespace PARISMessage.Model
{
    /// <summary>
    /// An entity with a row version, so client and server can compare what each holds.
    /// </summary>
    public interface IEntityBase
    {
        byte[] RowVersion { get; set; }
        UInt64 Version { get; set; }
        string GetDeepSignature();
        object GetTheKey();
        IList<IEntityBase> GetVersionedChildren();
    }
}
