/*
 * Maps Ch_TblCallQuickBtn onto CH_TBL_CALL_QUICK_BTN, with ButtonID produced by the database
 * identity column on insert.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblCallQuickBtnMap : ClassMap<Ch_TblCallQuickBtn>
    {
        public Ch_TblCallQuickBtnMap()
        {
            this.Table(@"CH_TBL_CALL_QUICK_BTN");
            LazyLoad();

            Id(x => x.ButtonID).GeneratedBy.Identity().Column("ButtonID");
            Map(x => x.Caption).Column("Caption");
            Map(x => x.Content).Column("Content");
        }
    }
}
