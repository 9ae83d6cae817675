/*
 * Maps rows of the CH_VIEW_MAILING_LIST view to a customer entity with contact and address fields,
 * keyed by CustomerID. It attaches that customer's ChTblMailHistory records as a lazily loaded
 * set, joined through the history table's FK_CustomerID column. The history side owns that link,
 * so a record joins the set by carrying the customer's ID, not by being added to the set.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ChViewMailingList
    {

        public virtual int CustomerID
        {
            get;
            set;
        }

        public virtual string FirstName
        {
            get;
            set;
        }

        public virtual string LastName
        {
            get;
            set;
        }

        public virtual string Phone
        {
            get;
            set;
        }

        public virtual string Notes
        {
            get;
            set;
        }

        public virtual string Street
        {
            get;
            set;
        }

        public virtual string ZipCode
        {
            get;
            set;
        }

        public virtual string Country
        {
            get;
            set;
        }

        public virtual string Title
        {
            get;
            set;
        }

        public virtual int? FK_Status2ID
        {
            get;
            set;
        }

        public virtual string Location
        {
            get;
            set;
        }
        public virtual ISet<ChTblMailHistory> MailHistory { get; set; }

    }

    public class ChViewMailingListMap : ClassMap<ChViewMailingList>
    {
        public ChViewMailingListMap()
        {
            Table("CH_VIEW_MAILING_LIST");
            LazyLoad();
            // The ID is assigned and read from the view's CustomerID column; no generator produces
            // it.
            Id(x => x.CustomerID).Column("CustomerID").GeneratedBy.Assigned().Not.Nullable();
            Map(x => x.FirstName).Column("FirstName");
            Map(x => x.LastName).Column("LastName");
            Map(x => x.Phone).Column("Phone");
            Map(x => x.Notes).Column("Notes");
            Map(x => x.Street).Column("Street");
            Map(x => x.ZipCode).Column("ZipCode");
            Map(x => x.Country).Column("Country");
            Map(x => x.Title).Column("Title");
            Map(x => x.FK_Status2ID).Column("FK_Status2ID");
            Map(x => x.Location).Column("Location");
            // Inverse means NHibernate does not write FK_CustomerID from this side. Cascade.Delete
            // makes deleting a mailing list entity also delete its mail history rows. LazyLoad
            // defers the query for the set until the set is first accessed.
            HasMany(x => x.MailHistory).Access.Property().AsSet().Cascade.Delete().LazyLoad().Inverse().Generic().KeyColumns.Add("FK_CustomerID", mapping => { mapping.Name("FK_CustomerID").Nullable(); });
        }
    }
}
