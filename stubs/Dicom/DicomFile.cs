// Stand-in for fo-dicom's DicomFile: a dataset, opened from a DICOM Part 10 file (explicit or implicit VR little endian).
using Dicom.IO;
using Dicom.Media;

namespace Dicom
{
    public class DicomFile
    {
        public DicomFile(DicomDataset dataset)
        {
            Dataset = dataset;
        }

        public DicomDataset Dataset { get; }
        /// <summary>The file it was opened from; null for a file made in memory.</summary>
        public FileReference File { get; private set; }

        public static DicomFile Open(string fileName)
        {
            return new DicomFile(Part10.Read(System.IO.File.ReadAllBytes(fileName))) { File = new FileReference(fileName) };
        }

        /// <summary>Writes the file in explicit VR little endian (tests write files this way to check them with dcmdump and read them back).</summary>
        internal void Save(string fileName)
        {
            System.IO.File.WriteAllBytes(fileName, Part10.Write(Dataset));
        }
    }
}
