// Stand-in for fo-dicom's value representations, UIDs, transfer syntaxes, dictionary and character sets
// (DICOM PS3.5 section 6.2, PS3.6), with the members the callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text;

namespace Dicom
{
    public sealed class DicomVR
    {
        private static readonly Dictionary<string, DicomVR> all = new Dictionary<string, DicomVR>();

        public static readonly DicomVR AE = S("AE"), AS = S("AS"), CS = S("CS"), DA = S("DA"), DS = S("DS"), DT = S("DT"),
            IS = S("IS"), LO = S("LO"), LT = S("LT"), PN = S("PN"), SH = S("SH"), ST = S("ST"), TM = S("TM"),
            UC = S("UC", true), UI = S("UI"), UR = S("UR", true), UT = S("UT", true),
            AT = B("AT", 4, false), FD = B("FD", 8, false), FL = B("FL", 4, false), SL = B("SL", 4, false), SS = B("SS", 2, false),
            UL = B("UL", 4, false), US = B("US", 2, false), SV = B("SV", 8, true), UV = B("UV", 8, true),
            OB = B("OB", 1, true), OD = B("OD", 8, true), OF = B("OF", 4, true), OL = B("OL", 4, true), OV = B("OV", 8, true),
            OW = B("OW", 2, true), UN = B("UN", 1, true), SQ = B("SQ", 0, true);

        private DicomVR(string code, bool isString, int valueSize, bool longLength)
        {
            Code = code; IsString = isString; ValueSize = valueSize; Is32BitLength = longLength;
            all[code] = this;
        }

        private static DicomVR S(string code, bool longLength = false) { return new DicomVR(code, true, 0, longLength); }
        private static DicomVR B(string code, int size, bool longLength) { return new DicomVR(code, false, size, longLength); }

        public string Code { get; }
        public bool IsString { get; }
        /// <summary>Bytes per value of a binary VR (1 for the byte streams OB and UN).</summary>
        public int ValueSize { get; }
        /// <summary>Explicit VR encoding uses two reserved bytes and a 32-bit length.</summary>
        public bool Is32BitLength { get; }

        public static DicomVR Parse(string code)
        {
            DicomVR vr;
            if (!all.TryGetValue(code, out vr)) throw new DicomDataException("Unknown VR " + code);
            return vr;
        }

        internal static bool TryParse(string code, out DicomVR vr) { return all.TryGetValue(code, out vr); }

        public override string ToString() { return Code; }
    }

    public class DicomDataException : Exception
    {
        public DicomDataException(string message) : base(message) { }
    }

    public sealed class DicomUID
    {
        public static readonly DicomUID SecondaryCaptureImageStorage = new DicomUID("1.2.840.10008.5.1.4.1.1.7", "Secondary Capture Image Storage");
        public static readonly DicomUID RawDataStorage = new DicomUID("1.2.840.10008.5.1.4.1.1.66", "Raw Data Storage");
        public static readonly DicomUID EncapsulatedPDFStorage = new DicomUID("1.2.840.10008.5.1.4.1.1.104.1", "Encapsulated PDF Storage");

        public DicomUID(string uid, string name)
        {
            UID = uid; Name = name;
        }

        public string UID { get; }
        public string Name { get; }

        /// <summary>A new UID under the 2.25 root: the decimal form of a random 128-bit UUID (PS3.5 B.2).</summary>
        public static DicomUID Generate()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            Array.Resize(ref bytes, 17);
            return new DicomUID("2.25." + new BigInteger(bytes), "Generated UID");
        }

        public static DicomUID Parse(string uid)
        {
            uid = (uid ?? "").Trim('\0', ' ');
            return new[] { SecondaryCaptureImageStorage, RawDataStorage, EncapsulatedPDFStorage }.FirstOrDefault(u => u.UID == uid)
                ?? new DicomUID(uid, "Unknown");
        }

        public override bool Equals(object obj) { return obj is DicomUID && ((DicomUID)obj).UID == UID; }
        public override int GetHashCode() { return UID.GetHashCode(); }
        public static bool operator ==(DicomUID a, DicomUID b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(DicomUID a, DicomUID b) { return !(a == b); }
        public override string ToString() { return UID; }
    }

    public sealed class DicomTransferSyntax
    {
        public static readonly DicomTransferSyntax ImplicitVRLittleEndian = new DicomTransferSyntax("1.2.840.10008.1.2", "Implicit VR Little Endian", false);
        public static readonly DicomTransferSyntax ExplicitVRLittleEndian = new DicomTransferSyntax("1.2.840.10008.1.2.1", "Explicit VR Little Endian", true);

        private DicomTransferSyntax(string uid, string name, bool explicitVR)
        {
            UID = new DicomUID(uid, name); IsExplicitVR = explicitVR;
        }

        public DicomUID UID { get; }
        public bool IsExplicitVR { get; }

        /// <summary>Only the two little endian syntaxes are known; any other UID throws.</summary>
        public static DicomTransferSyntax Parse(string uid)
        {
            uid = (uid ?? "").Trim('\0', ' ');
            if (uid == ImplicitVRLittleEndian.UID.UID) return ImplicitVRLittleEndian;
            if (uid == ExplicitVRLittleEndian.UID.UID) return ExplicitVRLittleEndian;
            throw new DicomDataException("Unsupported transfer syntax " + uid);
        }

        public override string ToString() { return UID.Name; }
    }

    /// <summary>A value multiplicity; the dictionary here keeps VRs only, so nothing reads it.</summary>
    public sealed class DicomVM
    {
        public DicomVM(int minimum, int maximum, int multiplicity) { }
    }

    /// <summary>A dictionary entry: the tag and its VRs are kept; name, keyword, multiplicity and retirement are not read.</summary>
    public sealed class DicomDictionaryEntry
    {
        public DicomDictionaryEntry(DicomTag tag, string name, string keyword, DicomVM vm, bool retired, params DicomVR[] vrs)
        {
            Tag = tag; ValueRepresentations = vrs;
        }

        public DicomTag Tag { get; }
        public DicomVR[] ValueRepresentations { get; }
    }

    /// <summary>Tag to VR lookup: the named tags of DicomTag and entries added at run time.</summary>
    public sealed class DicomDictionary
    {
        public static readonly DicomDictionary Default = new DicomDictionary();
        private readonly Dictionary<uint, DicomVR> entries = new Dictionary<uint, DicomVR>();

        private DicomDictionary()
        {
            foreach (var e in DicomTag.Known) entries[e.Key] = e.Value;
        }

        public void Add(DicomDictionaryEntry entry)
        {
            lock (entries) entries[entry.Tag.Key] = entry.ValueRepresentations.FirstOrDefault() ?? DicomVR.UN;
        }

        /// <summary>The VR of a tag: group lengths are UL, private creators LO, unknown tags UN. A tag qualified by its
        /// private creator is looked up by its element's low byte, as an entry for a private block is written.</summary>
        internal DicomVR GetVR(DicomTag tag)
        {
            DicomVR vr;
            bool creatorQualified = tag.PrivateCreator != null;
            if (!creatorQualified && tag.Element == 0) return DicomVR.UL;
            if (!creatorQualified && (tag.Group & 1) == 1 && tag.Element >= 0x10 && tag.Element <= 0xFF) return DicomVR.LO;
            uint key = creatorQualified ? ((uint)tag.Group << 16) | (uint)(tag.Element & 0xFF) : tag.Key;
            lock (entries)
                return entries.TryGetValue(key, out vr) ? vr : DicomVR.UN;
        }
    }

    public static class DicomEncoding
    {
        /// <summary>The text encoding for a Specific Character Set term such as "ISO_IR 100" or "ISO 2022 IR 100";
        /// no term means the default repertoire, read here as Latin-1 (a superset of ASCII).</summary>
        public static Encoding GetEncoding(string charset)
        {
            string term = (charset ?? "").Split('\\').Select(t => t.Trim()).LastOrDefault(t => t.Length > 0) ?? "";
            term = term.Replace("ISO 2022 ", "ISO_");
            switch (term)
            {
                case "ISO_IR 192": return new UTF8Encoding(false);
                case "ISO_IR 101": return Encoding.GetEncoding(28592);
                case "ISO_IR 144": return Encoding.GetEncoding(28595);
                case "ISO_IR 126": return Encoding.GetEncoding(28597);
                case "GB18030": return Encoding.GetEncoding(54936);
                default: return Encoding.GetEncoding(28591);
            }
        }
    }
}
