/*
 * Maps a lookup row with an id and one text value to the tblUntAttr table through Fluent
 * NHibernate.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    [Serializable]
    public class TblUntAttr
    {
        #region Constructor

        public TblUntAttr()
        {
        }

        #endregion

        #region Properties

        public virtual int UntAttrID { get; set; }

        public virtual string UntersAttribut { get; set; }

        #endregion
    }

    public class TblUntAttrMap : ClassMap<TblUntAttr>
    {
        public TblUntAttrMap()
        {
            Table("tblUntAttr");
            LazyLoad();
            // Assigned generation: the caller supplies UntAttrID, since the database does not
            // generate it.
            Id(x => x.UntAttrID).Column("UntAttrID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
            Map(x => x.UntersAttribut).Column("UntersAttribut").CustomType("String").Access.Property().Generated.Never().Length(255);
        }
    }
}
