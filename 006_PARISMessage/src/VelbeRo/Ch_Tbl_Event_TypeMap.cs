/*
 * Maps Ch_Tbl_Event_Type onto ch_tbl_event_type with the same shape as the customer type map: an
 * identity integer key and a name declared with length 100.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_Tbl_Event_TypeMap : ClassMap<Ch_Tbl_Event_Type>
    {
        public Ch_Tbl_Event_TypeMap()
        {
            this.Table(@"ch_tbl_event_type");
            LazyLoad();

            Id(x => x.EventTypeID).Column("EventTypeID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
            Map(x => x.EventTypeName).Column("EventTypeName").CustomType("String").Access.Property().Generated.Never().Length(100);
        }
    }
}
