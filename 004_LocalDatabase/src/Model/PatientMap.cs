/*
 * Maps Patient to the Patients table with an identity key and an indexed PATID column. Studies is
 * a one-to-many collection joined through the PatientId key column.
 */
using System;
using System.Linq;
using FluentNHibernate;
using FluentNHibernate.Mapping;

using LocalDatabase.ModelPOCO;

namespace LocalDatabase.Model
{
    public class PatientMap : ClassMap<Patient>
    {
        public PatientMap()
        {
            this.Table("Patients");
            Id(x => x.Id).GeneratedBy.Identity().Column("Id");
            
            Map(x => x.PATFirstName).Column("PATFirstName");
            Map(x => x.PATLastName).Column("PATLastName");

            Map(x => x.PATID).Column("PATID").Index("pat__id");

            Map(x => x.PATBirthDate).Column("PATBirthDate");
            Map(x => x.PATSex).Column("PATSex");
            Map(x => x.PATName).Column("PATName");

            // Inverse leaves the PatientId foreign key to the Study side. Cascade.Delete removes a
            // patient's studies along with the patient, and the list loads eagerly.
            HasMany(x => x.Studies).KeyColumn("PatientId").Not.LazyLoad()
                .Cascade.Delete()
                .Inverse();

        }
    }
}
