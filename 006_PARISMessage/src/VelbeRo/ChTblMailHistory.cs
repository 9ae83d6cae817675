/*
 * Defines a record of a mailing sent to a customer and maps it to CH_TBL_MAIL_HISTORY with an
 * identity key.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChTblMailHistory
    {
        public virtual int MailingHistoryID
        {
            get;
            set;
        }

        /// <summary>
        /// ChViewMailingList uses this same column as the key for its MailHistory set, so this
        /// value alone places a record in that customer's set.
        /// </summary>
        public virtual int? FK_CustomerID
        {
            get;
            set;
        }

        public virtual DateTime? DateMailed
        {
            get;
            set;
        }
    }

    public class ChTblMailHistoryMap : ClassMap<ChTblMailHistory>
    {
        public ChTblMailHistoryMap()
        {
            Table("CH_TBL_MAIL_HISTORY");
            LazyLoad();
            Id(x => x.MailingHistoryID).GeneratedBy.Identity().Column("MailingHistoryID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.DateMailed).Column("DateMailed");
        }
    }
}
