/*
 * Patient record mapped by PatientMap. PATBirthDate may be null, and NHibernate fills Studies
 * eagerly as the inverse side of each study's PatientId key.
 */
using System;
using System.Collections.Generic;

namespace LocalDatabase.ModelPOCO
{
    public class Patient
    {
        public virtual int Id { get; set; }
        public virtual string PATFirstName { get; set; }
        public virtual string PATLastName { get; set; }
        public virtual string PATID { get; set; }
        public virtual DateTime? PATBirthDate { get; set; }
        public virtual string PATSex { get; set; }
        public virtual string PATName { get; set; }
        public virtual IList<Study> Studies { get; set; }
    }
}
