/*
 * Holds one customer type, a key and a name, with the parameterless constructor and virtual
 * members NHibernate needs to build proxies.
 */
using System;

namespace PARISMessage.VelbeRo
{
    [Serializable()]
    public class Ch_Tbl_Customer_Type
    {
        public Ch_Tbl_Customer_Type() {
        }

        public virtual int CustomerTypeID
        {
            get;
            set;
        }

        public virtual string TypeName
        {
            get;
            set;
        }
    }
}
