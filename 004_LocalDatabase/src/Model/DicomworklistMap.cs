/*
 * Maps the DicomWorklist class to the DicomWorklist table with Fluent NHibernate. Each property
 * gets its own column, and the ID key is generated by the database as an identity.
 */
using FluentNHibernate;
using FluentNHibernate.Mapping;


using LocalDatabase.ModelPOCO;
using NHibernate.Mapping.ByCode.Conformist;

namespace LocalDatabase.Model
{
    public class DicomworklistMap : ClassMap<DicomWorklist>
    {
        public DicomworklistMap()
        {
            this.Table("DicomWorklist");
            this.Id(x => x.ID).GeneratedBy.Identity().Column("ID");
            this.Map(x => x.StudyInstanceUID).Column("StudyInstanceUID");
            this.Map(x => x.PatSex).Column("PatSex");
            this.Map(x => x.PatID).Column("PatID");
            this.Map(x => x.PatFirstName).Column("PatFirstName");
            this.Map(x => x.PatLastName).Column("PatLastName");
            this.Map(x => x.PatDOB).Column("PatDOB");
            this.Map(x => x.Date).Column("Date");
            // Time has no Column call, so Fluent NHibernate's default convention names the column
            // after the property.
            this.Map(x => x.Time);
            this.Map(x => x.StudyDescription).Column("StudyDescription");
            this.Map(x => x.Accession).Column("Accession");
            this.Map(x => x.BodyPart).Column("BodyPart");
        }
    }
}
