/*
 * Defines a text entry entity and maps it to the alm_tbl_text_entry table. An entry holds text or
 * binary content plus nullable integer references to users, a document, a type, a parent entry, a
 * folder, a customer and a to-do list. Its key is not generated by the database, unlike the
 * document type and text entry type maps, so callers set TextEntryID themselves before saving.
 * Every property is virtual because the map enables lazy loading, and NHibernate proxies need to
 * override them.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class Alm_Tbl_Text_Entry
    {
        public Alm_Tbl_Text_Entry()
        {

        }

        public virtual int TextEntryID
        {
            get;
            set;
        }

        public virtual string InnerText
        {
            get;
            set;
        }

        public virtual int? FKEnteredByUserID
        {
            get;
            set;
        }

        public virtual int? FKResponsibleUserID
        {
            get;
            set;
        }

        public virtual int? FKDocumentID
        {
            get;
            set;
        }

        public virtual int? FKTextEntryTypeID
        {
            get;
            set;
        }

        public virtual string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Refers to another text entry by its key. It is held as a plain nullable integer, not a
        /// mapped association, so loading an entry does not load its parent.
        /// </summary>
        public virtual int? FKParentTextEntryID
        {
            get;
            set;
        }

        public virtual DateTime? LastUpdated
        {
            get;
            set;
        }

        public virtual int? FK_PM_DocumentFolderID
        {
            get;
            set;
        }

        public virtual int? FK_CustomerID
        {
            get;
            set;
        }

        public virtual int? FK_ToDo_ListID
        {
            get;
            set;
        }

        public virtual string Extension
        {
            get;
            set;
        }

        /// <summary>
        /// Raw content stored in the InnerBytes column; the map allows null and an unbounded
        /// length.
        /// </summary>
        public virtual byte[] InnerBytes {
            get; set; }
    }



    public class Alm_Tbl_Text_EntryMap : ClassMap<Alm_Tbl_Text_Entry>
    {
        public Alm_Tbl_Text_EntryMap()
        {
            this.Table("alm_tbl_text_entry");
            base.LazyLoad();
            // Assigned generation means NHibernate inserts whatever TextEntryID holds, so each new
            // entry needs a unique key set before it is saved.
            this.Id(x => x.TextEntryID).Column("TextEntryID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Assigned();
            this.Map(x => x.InnerText).Column("InnerText").CustomType("String").Access.Property().Generated.Never().Length(100);
            this.Map(x => x.FKEnteredByUserID).Column("FK_EnteredByUserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.FKResponsibleUserID).Column("FK_ResponsibleUserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.FKDocumentID).Column("FK_DocumentID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.FKTextEntryTypeID).Column("FK_TextEntryTypeID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.FilePath).Column("FilePath").CustomType("String").Access.Property().Generated.Never().Length(100);
            this.Map(x => x.FKParentTextEntryID).Column("FK_ParentTextEntryID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.LastUpdated).Column("LastUpdated").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
            this.Map(x => x.FK_PM_DocumentFolderID).Column("FK_PM_DocumentFolderID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.FK_CustomerID).Column("FK_CustomerID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            // These two are mapped by convention only, so NHibernate infers the column types from
            // the int? and string properties.
            this.Map(x => x.FK_ToDo_ListID).Column("FK_ToDo_ListID");
            this.Map(x => x.Extension).Column("Extension");
            // The BinaryBlob type with a length of int.MaxValue maps the array as a large binary
            // value. Nullable lets an entry carry no bytes, for example one that holds only
            // InnerText.
            Map(x => x.InnerBytes).Column("InnerBytes").CustomType("BinaryBlob").Length(int.MaxValue).Nullable();
        }
    }
}
