/*
 * Describes one row of the X-ray journal that ReportCreator binds as report data. Every field is
 * text except Dose, a float.
 */
namespace XrayJornal
{
    class XrayJournalModel
    {
        public string PatientName { get; set; }
        public string PatientID { get; set; }
        public string PatientDOB { get; set; }
        public string PatientSex { get; set; }
        public string BodyPart { get; set; }
        public string StudyDateTime { get; set; }
        public string AcqNumber { get; set; }
        public string KVP { get; set; }
        public string MAS { get; set; }
        public float Dose { get; set; }
        public string InstanceUID { get; set; }
    }
}
