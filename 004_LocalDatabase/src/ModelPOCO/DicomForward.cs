/*
 * Forwarding record holding a local image file path, the target IP, port and AET, and the related
 * study's integer ID.
 */
namespace LocalDatabase.ModelPOCO
{
    public class DicomForward
    {
        public virtual int ID { get; set; }
        public virtual string ImageFileLocalPath { get; set; }
        public virtual string TargetIP { get; set; }
        public virtual int TargetPort { get; set; }
        public virtual string TargetAET { get; set; }

        public virtual int StudyID { get; set; }
    }
}
