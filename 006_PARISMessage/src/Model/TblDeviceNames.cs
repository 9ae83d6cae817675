/*
 * Device name entity plus its Fluent NHibernate ClassMap, which binds each property to the
 * same-named column of tblDeviceNames and lazy-loads instances through proxies, which is why every
 * property is virtual.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDeviceNames
    {
        #region Constructor

         public TblDeviceNames()
         {
             // Starts true to match the Changed column's Default("1") in the map below.
             this.Changed = true;
         }
         #endregion

        #region Entity Properties
         
         public virtual int DevNameID { get; set; }
         public virtual string DevName { get; set; }
         public virtual bool Changed { get; set; }
       
        #endregion
    }

    public class TblDeviceNamesMap : ClassMap<TblDeviceNames>
    {
        public TblDeviceNamesMap()
        {
            Table("tblDeviceNames");
            LazyLoad();
            // With the Assigned generator NHibernate creates no key, so DevNameID must be set
            // before saving.
            Id(x => x.DevNameID).Column("DevNameID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
            Map(x => x.DevName).Column("DevName").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
        }
    }

}
