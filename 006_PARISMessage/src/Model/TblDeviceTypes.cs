/*
 * Device type entity and its Fluent NHibernate ClassMap onto tblDeviceTypes; the map lazy-loads
 * rows through proxies, so every property is virtual.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDeviceTypes
    {
        #region Constructor

         public TblDeviceTypes()
         {
             // A new device type counts as changed, in line with the bit column's default of 1 in
             // the map.
             this.Changed = true;
         }
         #endregion

        #region Entity Properties
         
         public virtual int DevTypeID { get; set; }
         public virtual string DevType { get; set; }
         public virtual bool Changed { get; set; }
       
        #endregion
    }

    public class TblDeviceTypesMap : ClassMap<TblDeviceTypes>
    {
        public TblDeviceTypesMap()
        {
            Table("tblDeviceTypes");
            LazyLoad();
            // GeneratedBy.Assigned means DevTypeID comes from the caller; if it is never set, the
            // object saves with ID 0.
            Id(x => x.DevTypeID).Column("DevTypeID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
            Map(x => x.DevType).Column("DevType").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
        }
    }

}
