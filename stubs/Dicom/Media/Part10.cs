// Stand-in for fo-dicom's Part 10 file reader and writer (DICOM PS3.10 7.1): 128-byte preamble, "DICM", the file
// meta information group (explicit VR little endian), then the dataset in the transfer syntax the group names.
using System;
using System.Linq;
using System.Text;
using Dicom.IO;

namespace Dicom.Media
{
    internal static class Part10
    {
        private const string ImplementationClassUID = "2.25.198730468221376381946207925736925470617";

        /// <summary>The dataset of a Part 10 file, without its meta group. Data without the "DICM" prefix is read as
        /// a bare dataset, explicit VR when its first element shows a VR.</summary>
        internal static DicomDataset Read(byte[] data)
        {
            int pos = 0;
            bool explicitVR;
            if (data.Length >= 132 && Encoding.ASCII.GetString(data, 128, 4) == "DICM")
            {
                pos = 132;
                var meta = new DicomDataset();
                DicomDatasetCodec.Read(data, ref pos, data.Length, true, meta, Encoding.ASCII, true);
                explicitVR = DicomTransferSyntax.Parse(meta.Get<string>(DicomTag.TransferSyntaxUID, 0)).IsExplicitVR;
            }
            else
            {
                DicomVR vr;
                explicitVR = data.Length >= 8 && DicomVR.TryParse(Encoding.ASCII.GetString(data, 4, 2), out vr);
            }
            var dataset = new DicomDataset();
            DicomDatasetCodec.Read(data, ref pos, data.Length, explicitVR, dataset, dataset.TextEncoding, false);
            return dataset;
        }

        internal static byte[] Write(DicomDataset dataset)
        {
            var meta = new DicomDataset();
            meta.Add(DicomVR.OB, DicomTag.FileMetaInformationVersion, new byte[] { 0, 1 });
            meta.Add(DicomTag.MediaStorageSOPClassUID, dataset.Get<string>(DicomTag.SOPClassUID, 0));
            meta.Add(DicomTag.MediaStorageSOPInstanceUID, dataset.Get<string>(DicomTag.SOPInstanceUID, 0));
            meta.Add(DicomTag.TransferSyntaxUID, DicomTransferSyntax.ExplicitVRLittleEndian);
            meta.Add(DicomTag.ImplementationClassUID, ImplementationClassUID);
            byte[] group = DicomDatasetCodec.Encode(meta, true, Encoding.ASCII);
            meta.Add(DicomTag.FileMetaInformationGroupLength, (uint)group.Length);
            byte[] length = DicomDatasetCodec.Encode(meta.Where(i => i.Tag.Element == 0), true, Encoding.ASCII);
            return new byte[128].Concat(Encoding.ASCII.GetBytes("DICM")).Concat(length).Concat(group)
                .Concat(DicomDatasetCodec.Encode(dataset, true)).ToArray();
        }
    }
}
