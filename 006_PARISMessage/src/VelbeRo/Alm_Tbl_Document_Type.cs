/*
 * Defines a document type entity with an integer key and a name. It also supplies its Fluent
 * NHibernate mapping to the alm_tbl_document_type table, with lazy loading enabled.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class Alm_Tbl_Document_Type
    {
        public Alm_Tbl_Document_Type()
        {
            
        }
        public virtual int DocumentTypeID
        {
            get;
            set;
        }
        public virtual string DocumentTypeName
        {
            get;
            set;
        }
    }
    public class Alm_Tbl_Document_TypeMap : ClassMap<Alm_Tbl_Document_Type>
    {
        public Alm_Tbl_Document_TypeMap()
        {
            this.Table("alm_tbl_document_type");
            base.LazyLoad();
            // The database assigns the key on insert through an identity column, so a new instance
            // is saved with DocumentTypeID left unset.
            this.Id(x => x.DocumentTypeID).Column("DocumentTypeID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
            this.Map(x => x.DocumentTypeName).Column("DocumentTypeName").CustomType("String").Access.Property().Generated.Never().Length(100);
        }
    }

}
