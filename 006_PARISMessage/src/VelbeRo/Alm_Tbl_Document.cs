namespace PARISMessage.VelbeRo
{
	#region AUTOMATICALLY GENERATED CODE! DO NOT EDIT BELOW BY HAND!

	using System;
	using global::PARISMessage.Model.Abstract;

	[Serializable]
	public class Alm_Tbl_Document
	{
		public Alm_Tbl_Document() {}

		public virtual int DocumentID { get; set; }

		public virtual string DocumentTitle { get; set; }

		public virtual DateTime? DocumentCreatedDate { get; set; }

		public virtual int? FKCreatedByUserID { get; set; }

		public virtual int? FKSignedByUserID { get; set; }

		public virtual int? FKDocumentTypeID { get; set; }

		public virtual int? FKCHProductID { get; set; }

		public virtual string Version { get; set; }

		public virtual string Module { get; set; }

		public virtual string FileName { get; set; }

		public virtual byte? IsTemplate { get; set; }
    }
    public class Alm_Tbl_DocumentMap : FluentNHibernate.Mapping.ClassMap<Alm_Tbl_Document>
    {

        public Alm_Tbl_DocumentMap()
        {
			this.Table("alm_tbl_document");
			this.LazyLoad();
			this.Id(x => x.DocumentID).Column("DocumentID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(11).GeneratedBy.Identity();
			this.Map(x => x.DocumentTitle).Column("DocumentTitle").CustomType("String").Access.Property().Generated.Never().Length(100);
			this.Map(x => x.DocumentCreatedDate).Column("DocumentCreatedDate").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
			this.Map(x => x.FKCreatedByUserID).Column("FK_CreatedByUserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
			this.Map(x => x.FKSignedByUserID).Column("FK_SignedByUserID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
			this.Map(x => x.FKDocumentTypeID).Column("FK_DocumentTypeID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
			this.Map(x => x.FKCHProductID).Column("FK_CH_ProductID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(11);
			this.Map(x => x.Version).Column("Version").CustomType("String").Access.Property().Generated.Never().Length(100);
			this.Map(x => x.Module).Column("Module").CustomType("String").Access.Property().Generated.Never().Length(100);
			this.Map(x => x.FileName).Column("FileName").CustomType("String").Access.Property().Generated.Never().Length(100);
			this.Map(x => x.IsTemplate).Column("IsTemplate").CustomType("Byte").Access.Property().Generated.Never().CustomSqlType("tinyint").Precision(3);
        }
    }


	#endregion
}
