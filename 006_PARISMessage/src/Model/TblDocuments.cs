/*
 * Document entity and its Fluent NHibernate mapping to tblDocuments. Each row names a file,
 * belongs to one study through FKeyStudyID and carries typist, reporter, status, date and title
 * fields. RowVersion, inherited from EntityBaseAbstract, is bound to the database-generated Ver
 * column, and the Study object is loaded eagerly from the same key column whenever a document
 * loads.
 */
using System;
using FluentNHibernate;
using FluentNHibernate.Mapping;
using PARISMessage.Model.Abstract;

namespace PARISMessage.Model
{
    [System.Serializable]
    public class TblDocuments : EntityBaseAbstract
    {
        #region Constructor

        public TblDocuments()
        {
            // These three starting values mirror the map's column defaults of 1, 0 and 0, so new
            // objects and database-filled rows agree.
            this.Changed = true;
            this.Status = 0;
            this.Deleted = false;
        }

        #endregion

        #region Entity Properties

        public virtual int DocID { get; set; }
        public virtual int FKeyStudyID { get; set; }
        public virtual string DocFilename { get; set; }
        public virtual string Typist { get; set; }
        public virtual int? FKeyReporterID { get; set; }
        public virtual bool Changed { get; set; }
        public virtual int? Status { get; set; }
        public virtual DateTime? DocDatum { get; set; }
        public virtual string RepStat { get; set; }
        public virtual bool? Deleted { get; set; }
        public virtual string DocTitle { get; set; }
        public virtual string DocumentText { get; set; }
        public virtual string SeriesUID { get; set; }
        public virtual string SOPInstanceUID { get; set; }
        #endregion

        #region Many-To-One
        /// <summary>
        /// Assigning Study alone changes nothing in the database and can leave it out of step with
        /// FKeyStudyID until the document is reloaded.
        /// </summary>
        public virtual TblStudies Study { get; set; }
        #endregion
    }

    #region Fluent Mapping

    public class TblDocumentsMap : ClassMap<TblDocuments>
    {
        public TblDocumentsMap()
        {
            Table("tblDocuments");
            LazyLoad();
            // DocID uses the Assigned generator, so callers supply it before saving.
            Id(x => x.DocID).Column("DocID").CustomType("Int32").Access.Property().CustomSqlType("int").Not.Nullable().Precision(10).GeneratedBy.Assigned();
            Map(x => x.FKeyStudyID).Column("FKeyStudyID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Not.Nullable().Precision(10);
            // DocFilename is the only string column declared not-null, so saving with it null
            // fails.
            Map(x => x.DocFilename).Column("DocFilename").CustomType("String").Access.Property().Generated.Never().Not.Nullable().Length(255);
            Map(x => x.Typist).Column("Typist").CustomType("String").Access.Property().Generated.Never().Length(25);
            Map(x => x.FKeyReporterID).Column("FKeyReporterID").CustomType("Int32").Access.Property().Generated.Never().CustomSqlType("int").Precision(10);
            Map(x => x.Changed).Column("Changed").CustomType("Boolean").Access.Property().Generated.Never().Default("1").CustomSqlType("bit").Not.Nullable();
            Map(x => x.Status).Column("Status").CustomType("Int32").Access.Property().Generated.Never().Default("0").CustomSqlType("int").Precision(10);
            Map(x => x.DocDatum).Column("DocDatum").CustomType("DateTime").Access.Property().Generated.Never().CustomSqlType("datetime");
            Map(x => x.RepStat).Column("RepStat").CustomType("String").Access.Property().Generated.Never().Length(50);
            Map(x => x.Deleted).Column("Deleted").CustomType("Boolean").Access.Property().Generated.Never().Default("0").CustomSqlType("bit");
            Map(x => x.DocTitle).Column("DocTitle").CustomType("String").Access.Property().Generated.Never().Length(255);
            OptimisticLock.None();
            // Ver is a timestamp the database fills in; Generated.Always makes NHibernate read it
            // back after each insert and update into the inherited RowVersion, held as a binary
            // blob.
            Version((x => x.RowVersion)).Generated.Always().Column("Ver").CustomType("BinaryBlob").CustomSqlType("timestamp");
            // Only the column is given here, so NHibernate infers type and length from the string
            // property.
            Map(x => x.SeriesUID).Column("SeriesUID");
            Map(x => x.SOPInstanceUID).Column("SOPInstanceUID");
            // Eager, non-inserting, non-updating reference: loading a document also loads its
            // study, while inserts and updates write only FKeyStudyID.
            References(x => x.Study).Column("FKeyStudyID").Not.LazyLoad().Not.Update().Not.Insert().Nullable();
        }
    }

    #endregion
}
