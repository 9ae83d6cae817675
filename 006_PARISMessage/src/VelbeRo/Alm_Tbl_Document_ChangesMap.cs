namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    /// <summary>
    /// Maps one change record of a document. The entity class is in Alm_Tbl_Document_Changes.cs;
    /// its properties must stay virtual so NHibernate can build lazy-loading proxies.
    /// </summary>
    public class Alm_Tbl_Document_ChangesMap : ClassMap<Alm_Tbl_Document_Changes>
    {
        public Alm_Tbl_Document_ChangesMap()
        {
            this.Table("alm_tbl_document_changes");
            base.LazyLoad();
            // The database assigns this key on insert, so a new change has no ID until the session
            // flushes it.
            this.Id(x => x.DocumentChangesID).Column("DocumentChangesID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
            this.Map(x => x.FKDocumentID).Column("FK_DocumentID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
            this.Map(x => x.ChangeDate).Column("ChangeDate").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
            this.Map(x => x.FKChangedByUserID).Column("FK_ChangedByUserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
        }
    }
}
