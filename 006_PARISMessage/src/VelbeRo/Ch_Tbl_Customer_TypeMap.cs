/*
 * Maps Ch_Tbl_Customer_Type onto ch_tbl_customer_type; the database identity column supplies
 * CustomerTypeID and TypeName is declared with length 100.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_Tbl_Customer_TypeMap : ClassMap<Ch_Tbl_Customer_Type>
    {
        public Ch_Tbl_Customer_TypeMap()
        {
            this.Table(@"ch_tbl_customer_type");
            LazyLoad();

            Id(x => x.CustomerTypeID).Column("CustomerTypeID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
            Map(x => x.TypeName).Column("TypeName").CustomType("String").Access.Property().Generated.Never().Length(100);
        }
    }
}
