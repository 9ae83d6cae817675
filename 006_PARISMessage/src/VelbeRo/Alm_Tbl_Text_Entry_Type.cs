/*
 * Defines a text entry type with an integer key and a name, and maps it to the
 * alm_tbl_text_entry_type table with lazy loading enabled.
 */
namespace PARISMessage.VelbeRo
{
    using FluentNHibernate.Mapping;
    using System;

    [Serializable]
    public class Alm_Tbl_Text_Entry_Type
    {
        public Alm_Tbl_Text_Entry_Type()
        {
            
        }
        public virtual int TextEntryTypeID
        {
            get;
            set;
        }
        public virtual string TextEntryTypeName
        {
            get;
            set;
        }
    }
    public class Alm_Tbl_Text_Entry_TypeMap : ClassMap<Alm_Tbl_Text_Entry_Type>
    {
        public Alm_Tbl_Text_Entry_TypeMap()
        {
            this.Table("alm_tbl_text_entry_type");
            base.LazyLoad();
            // The key comes from an identity column, so the database fills TextEntryTypeID when a
            // new type is inserted.
            this.Id(x => x.TextEntryTypeID).Column("TextEntryTypeID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
            this.Map(x => x.TextEntryTypeName).Column("TextEntryTypeName").CustomType("String").Access.Property().Generated.Never().Length(100);
        }
    }
}
