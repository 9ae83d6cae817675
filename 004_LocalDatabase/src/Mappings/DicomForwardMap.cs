/*
 * Maps DicomForward objects onto the DicomForward table, with each listed property in a column of
 * the same name.
 */
using FluentNHibernate.Mapping;
using LocalDatabase.ModelPOCO;

namespace LocalDatabase.Mappings
{
    class DicomForwardMap :ClassMap<DicomForward>
    {
        public DicomForwardMap()
        {
            Table("DicomForward");
            // Identity generation lets the database assign ID on insert.
            Id(x => x.ID).GeneratedBy.Identity().Column("Id");
            Map(x => x.ImageFileLocalPath);
            Map(x => x.TargetAET);
            Map(x => x.TargetIP);
            Map(x => x.TargetPort);
            Map(x => x.StudyID);
        }
    }
}
