// Stand-in for fo-dicom's DicomTag: a (group, element) pair, optionally qualified by a private creator, and the named
// tags the callers use (values and VRs from DICOM PS3.6).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dicom
{
    public sealed class DicomTag : IComparable<DicomTag>
    {
        internal static readonly Dictionary<uint, DicomVR> Known = new Dictionary<uint, DicomVR>();

        /// <summary>
        /// Only these tags are named here, and only they register a VR in Known. fo-dicom declares
        /// every tag of the standard dictionary as a field.
        /// </summary>
        public static readonly DicomTag
            FileMetaInformationGroupLength = T(0x0002, 0x0000, DicomVR.UL),
            FileMetaInformationVersion = T(0x0002, 0x0001, DicomVR.OB),
            MediaStorageSOPClassUID = T(0x0002, 0x0002, DicomVR.UI),
            MediaStorageSOPInstanceUID = T(0x0002, 0x0003, DicomVR.UI),
            TransferSyntaxUID = T(0x0002, 0x0010, DicomVR.UI),
            ImplementationClassUID = T(0x0002, 0x0012, DicomVR.UI),
            SpecificCharacterSet = T(0x0008, 0x0005, DicomVR.CS),
            SOPClassUID = T(0x0008, 0x0016, DicomVR.UI),
            SOPInstanceUID = T(0x0008, 0x0018, DicomVR.UI),
            StudyDate = T(0x0008, 0x0020, DicomVR.DA),
            StudyTime = T(0x0008, 0x0030, DicomVR.TM),
            QueryRetrieveLevel = T(0x0008, 0x0052, DicomVR.CS),
            Modality = T(0x0008, 0x0060, DicomVR.CS),
            ModalitiesInStudy = T(0x0008, 0x0061, DicomVR.CS),
            SeriesDescription = T(0x0008, 0x103E, DicomVR.LO),
            OperatorsName = T(0x0008, 0x1070, DicomVR.PN),
            PatientName = T(0x0010, 0x0010, DicomVR.PN),
            PatientID = T(0x0010, 0x0020, DicomVR.LO),
            PatientBirthDate = T(0x0010, 0x0030, DicomVR.DA),
            PatientSex = T(0x0010, 0x0040, DicomVR.CS),
            BodyPartExamined = T(0x0018, 0x0015, DicomVR.CS),
            KVP = T(0x0018, 0x0060, DicomVR.DS),
            ExposureInuAs = T(0x0018, 0x1153, DicomVR.IS),
            ImageAndFluoroscopyAreaDoseProduct = T(0x0018, 0x115E, DicomVR.DS),
            StudyInstanceUID = T(0x0020, 0x000D, DicomVR.UI),
            SeriesInstanceUID = T(0x0020, 0x000E, DicomVR.UI),
            StudyID = T(0x0020, 0x0010, DicomVR.SH),
            SeriesNumber = T(0x0020, 0x0011, DicomVR.IS),
            AcquisitionNumber = T(0x0020, 0x0012, DicomVR.IS),
            InstanceNumber = T(0x0020, 0x0013, DicomVR.IS),
            SamplesPerPixel = T(0x0028, 0x0002, DicomVR.US),
            PhotometricInterpretation = T(0x0028, 0x0004, DicomVR.CS),
            PlanarConfiguration = T(0x0028, 0x0006, DicomVR.US),
            NumberOfFrames = T(0x0028, 0x0008, DicomVR.IS),
            Rows = T(0x0028, 0x0010, DicomVR.US),
            Columns = T(0x0028, 0x0011, DicomVR.US),
            BitsAllocated = T(0x0028, 0x0100, DicomVR.US),
            BitsStored = T(0x0028, 0x0101, DicomVR.US),
            HighBit = T(0x0028, 0x0102, DicomVR.US),
            PixelRepresentation = T(0x0028, 0x0103, DicomVR.US),
            WindowCenter = T(0x0028, 0x1050, DicomVR.DS),
            WindowWidth = T(0x0028, 0x1051, DicomVR.DS),
            RescaleIntercept = T(0x0028, 0x1052, DicomVR.DS),
            RescaleSlope = T(0x0028, 0x1053, DicomVR.DS),
            EncapsulatedDocument = T(0x0042, 0x0011, DicomVR.OB),
            PixelData = T(0x7FE0, 0x0010, DicomVR.OW),
            Item = new DicomTag(0xFFFE, 0xE000),
            ItemDelimitationItem = new DicomTag(0xFFFE, 0xE00D),
            SequenceDelimitationItem = new DicomTag(0xFFFE, 0xE0DD);

        private static DicomTag T(ushort group, ushort element, DicomVR vr)
        {
            var tag = new DicomTag(group, element);
            Known[tag.Key] = vr;
            return tag;
        }

        public DicomTag(ushort group, ushort element)
        {
            Group = group; Element = element;
        }

        public DicomTag(ushort group, ushort element, string privateCreator) : this(group, element)
        {
            PrivateCreator = privateCreator;
        }

        public ushort Group { get; }
        public ushort Element { get; }
        /// <summary>Set for a private tag whose element is given within its creator's block (low byte only counts).</summary>
        public string PrivateCreator { get; }

        internal uint Key { get { return ((uint)Group << 16) | Element; } }

        public static DicomTag Parse(string s)
        {
            // Only "(gggg,eeee)" or "gggg,eeee" in hex is read. A private creator after a colon,
            // which fo-dicom accepts, makes ushort.Parse throw here; for example, "(0019,0010:X)"
            // leaves "0010:X" as the element.
            string[] parts = s.Trim().Trim('(', ')').Split(',');
            return new DicomTag(ushort.Parse(parts[0].Trim(), NumberStyles.HexNumber), ushort.Parse(parts[1].Trim(), NumberStyles.HexNumber));
        }

        public int CompareTo(DicomTag other) { return Key.CompareTo(other.Key); }

        public override bool Equals(object obj)
        {
            var t = obj as DicomTag;
            return t != null && t.Key == Key && t.PrivateCreator == PrivateCreator;
        }

        public override int GetHashCode() { return (int)Key; }
        public static bool operator ==(DicomTag a, DicomTag b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(DicomTag a, DicomTag b) { return !(a == b); }

        public override string ToString()
        {
            return string.Format("({0:X4},{1:X4})", Group, Element) + (PrivateCreator != null ? ":" + PrivateCreator : "");
        }
    }
}
