/*
 * Defines the referrer entity and its Fluent NHibernate mapping to tblUeberweiser. The constructor
 * sets the two flags to the same values as the column defaults. ReferrerDisplayName is an
 * unmapped, computed name built from the name and degree parts.
 */
using System;
using FluentNHibernate.Mapping;

namespace PARISMessage.Model
{
    [Serializable]
    public class TblUeberweiser
    {
        #region Constructor

        /// <summary>
        /// Ris false and Changed true match the map's column defaults of 0 and 1.
        /// </summary>
        public TblUeberweiser() { Ris = false; Changed = true; }

        #endregion

        /// <summary>
        /// Mapped with GeneratedBy.Assigned, so the caller must set a unique id before saving; the
        /// database does not create one.
        /// </summary>
        public virtual int UeberweiserID { get; set; }

        public virtual string UeberweiserName { get; set; }

        public virtual string UeberweiserAdresse { get; set; }

        public virtual string UeberweiserTelefon { get; set; }

        public virtual bool Ris { get; set; }

        public virtual bool Changed { get; set; }

        public virtual string Code { get; set; }

        public virtual int? FKUeberweiserTypeID { get; set; }

        public virtual decimal? Discount { get; set; }

        public virtual string Email { get; set; }

        public virtual string City { get; set; }

        public virtual string Degree { get; set; }

        public virtual string Fax { get; set; }

        public virtual string FirstName { get; set; }

        public virtual string LastName { get; set; }

        public virtual string State { get; set; }

        public virtual string ZipCode { get; set; }

        /// <summary>
        /// For example, LastName "Muster", FirstName "Max" and Degree "Dr." give "Muster Max, Dr.".
        /// A null Degree leaves a trailing ", ". The empty setter discards any assigned value, and
        /// the property is not mapped.
        /// </summary>
        public virtual string ReferrerDisplayName { get { return LastName + " " + FirstName + ", " + Degree; } 
            set { }}
    }

    public class TblUeberweiserMap : ClassMap<TblUeberweiser>
    {
        public TblUeberweiserMap()
        {
            Table("tblUeberweiser");
            LazyLoad();
            Id(x => x.UeberweiserID).Column("UeberweiserID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).Unique().GeneratedBy.Assigned();
            // The only text column declared Not.Nullable here, so UeberweiserName must be set
            // before saving.
            Map(x => x.UeberweiserName).Column("UeberweiserName").CustomType("String").Access.Property().Generated.Never().Not.Nullable().Length(255);
            Map(x => x.UeberweiserAdresse).Column("UeberweiserAdresse").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.UeberweiserTelefon).Column("UeberweiserTelefon").CustomType("String").Access.Property().Generated.Never().Length(255);
            Map(x => x.Ris).Column("Ris").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit").Not.Nullable();
            Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
            Map(x => x.Code).Column("Code").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.FKUeberweiserTypeID).Column("FK_UeberweiserTypeID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
            // Declared decimal(10,2), so the stored value keeps two decimal places.
            Map(x => x.Discount).Column("Discount").CustomType("Decimal").Access.Property().Generated.Never().CustomSqlType("decimal").Precision(10).Scale(2);
            Map(x => x.Email).Column("Email").CustomType("String").Access.Property().Generated.Never().Length(50);
            // The columns from City to ZipCode are mapped by name only and take NHibernate's
            // default string mapping.
            Map(x => x.City).Column("City");
            Map(x => x.Degree).Column("Degree");
            Map(x => x.Fax).Column("Fax");
            Map(x => x.FirstName).Column("FirstName");
            Map(x => x.LastName).Column("LastName");
            Map(x => x.State).Column("State");
            Map(x => x.ZipCode).Column("ZipCode");

        }
    }
}
