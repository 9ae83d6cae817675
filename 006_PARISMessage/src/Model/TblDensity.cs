/*
 * A serializable record of an integer ID, a code and a description, with virtual members that
 * lazy-loading proxies can override.
 */
using System;

namespace PARISMessage.Model
{
    [Serializable]
    public class TblDensity
    {
        public TblDensity() { }

        public virtual int ID { get; set; }
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
    }
}
