/*
 * Serializable worklist entry that DicomworklistMap persists one column per property; ID is filled
 * in by the database identity.
 */
using System;

namespace LocalDatabase.ModelPOCO
{
    [Serializable]
    public class DicomWorklist
    {
        public virtual int ID { get; set; }

        public virtual string StudyInstanceUID { get; set; }
        public virtual string PatSex { get; set; }
        public virtual string PatID { get; set; }
        public virtual string PatFirstName { get; set; }
        public virtual string PatLastName { get; set; }
        /// <summary>
        /// PatDOB, Date and Time are non-nullable DateTime, so an unset value stays
        /// DateTime.MinValue rather than null, unlike Patient.PATBirthDate.
        /// </summary>
        public virtual DateTime PatDOB { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual DateTime Time { get; set; }
        public virtual string StudyDescription { get; set; }
        public virtual string Accession { get; set; }
        public virtual string BodyPart { get; set; }
    }
}
