/*
 * Carries the files, type, name, payloads and identifier passed into and out of Encapsulate and
 * Decapsulate, and adds a tag lookup that returns default(T) whenever reading fails.
 */
using System.Drawing.Imaging;


namespace DataEncapsulator
{
    public class EncapsulatorData
    {
        /// <summary>
        /// When non-null, Encapsulate appends to this file's dataset instead of cloning
        /// dicomFileIn, and on success replaces it with the resulting file.
        /// </summary>
        public Dicom.DicomFile dicomFileOut; //in/out only for the append case
        public Dicom.DicomFile dicomFileIn;

        public string dataType;
        public string documentName;
        public byte[] encapsulatedData;
        public byte[] encapsulatedData2;
        public string DocumentGUID;
    }

    public static class Extensions
    {
        public static T GetTagValue<T>(this Dicom.DicomDataset dataset, Dicom.DicomTag tag)
        {
            try
            {
                return dataset.Get<T>(tag, 0);
            }
            catch { return default(T); }
        }
    }
}
