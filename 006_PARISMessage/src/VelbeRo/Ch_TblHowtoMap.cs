/*
 * Maps Ch_TblHowto onto CH_TBL_HOWTO; the text and product keys stay plain integers, so NHibernate
 * loads no related rows with a how-to.
 */
using FluentNHibernate.Mapping;

namespace PARISMessage.VelbeRo
{
    public class Ch_TblHowtoMap : ClassMap<Ch_TblHowto>
    {
        public Ch_TblHowtoMap()
        {
            this.Table(@"CH_TBL_HOWTO");
            LazyLoad();

            // HowToID is assigned by the database identity column on insert.
            Id(x => x.HowToID).GeneratedBy.Identity().Column("HowToID");
            Map(x => x.Title).Column("Title");
            Map(x => x.FK_TextEntryID).Column("FK_TextEntryID");
            Map(x => x.FK_TextEntryID_Solution).Column("FK_TextEntryID_Solution");
            Map(x => x.FK_ProductID).Column("FK_ProductID");
            Map(x => x.DateCreated).Column("DateCreated");
        }
    }
}
