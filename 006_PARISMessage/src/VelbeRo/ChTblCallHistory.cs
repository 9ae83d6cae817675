/*
 * Defines a call history record and maps it to the CH_TBL_CALL_HISTORY table, with a
 * database-generated key and nullable user, customer, status, call result, date and note columns.
 * The related rows are referenced only by integer keys, so loading a record does not load the
 * user, customer or status records themselves.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class ChTblCallHistory
    {
        public virtual int ID
        {
            get;
            set;
        }

        public virtual int? FK_UserID
        {
            get;
            set;
        }

        public virtual int? FK_CustomerID
        {
            get;
            set;
        }

        public virtual int? FK_Status1ID
        {
            get;
            set;
        }

        public virtual int? FK_Status2ID
        {
            get;
            set;
        }

        public virtual int? FK_CallResultID
        {
            get;
            set;
        }

        public virtual DateTime? CallDate
        {
            get;
            set;
        }

        public virtual string Note
        {
            get;
            set;
        }
    }

    public class ChTblCallHistoryMap : ClassMap<ChTblCallHistory>
    {
        public ChTblCallHistoryMap()
        {
            Table("CH_TBL_CALL_HISTORY");
            LazyLoad();
            // Identity generation leaves ID at its default until the record is first saved; it is
            // then filled in with the value the database produced.
            Id(x => x.ID).GeneratedBy.Identity().Column("ID");
            Map(x => x.FK_UserID).Column("FK_UserID");
            Map(x => x.FK_CustomerID).Column("FK_CustomerID");
            Map(x => x.FK_Status1ID).Column("FK_Status1ID");
            Map(x => x.FK_Status2ID).Column("FK_Status2ID");
            Map(x => x.FK_CallResultID).Column("FK_CallResultID");
            Map(x => x.CallDate).Column("CallDate");
            Map(x => x.Note).Column("Note");
        }
    }
}
