/*
 * Entity with an int key and three strings, mapped by TblDiagnoseMap onto tblDiagnose with lazy
 * loading; unlike the device tables it has no Changed flag, and its constructor sets nothing.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDiagnose
    {
        #region Constructor

         public TblDiagnose()
         {
         }
         #endregion

        #region Entity Properties
         
         public virtual int DID { get; set; }
         public virtual string DText { get; set; }
         public virtual string Dicd { get; set; }
         public virtual string DKurz { get; set; }
       
        #endregion
    }

    public class TblDiagnoseMap : ClassMap<TblDiagnose>
    {
        public TblDiagnoseMap()
        {
            Table("tblDiagnose");
            LazyLoad();
            // DID is assigned by the caller, not by the database.
            Id(x => x.DID).Column("DID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
            Map(x => x.DText).Column("DText").CustomType("String").Access.Property().Generated.Never().Length(255);
            // Length caps Dicd at 10 and DKurz at 15 characters in generated schema and parameter
            // sizes.
            Map(x => x.Dicd).Column("Dicd").CustomType("String").Access.Property().Generated.Never().Length(10);
            Map(x => x.DKurz).Column("DKurz").CustomType("String").Access.Property().Generated.Never().Length(15);
        }
    }

}
