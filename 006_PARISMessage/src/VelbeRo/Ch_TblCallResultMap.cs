/*
 * Maps Ch_TblCallResult onto CH_TBL_CALL_RESULT; the database assigns CallResultID when a row is
 * inserted.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblCallResultMap : ClassMap<Ch_TblCallResult>
    {
        public Ch_TblCallResultMap()
        {
            this.Table(@"CH_TBL_CALL_RESULT");
            LazyLoad();

            Id(x => x.CallResultID).GeneratedBy.Identity().Column("CallResultID");
            Map(x => x.CallResultName).Column("CallResultName");
        }
    }
}
