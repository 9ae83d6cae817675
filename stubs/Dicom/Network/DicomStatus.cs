// Stand-in for fo-dicom's Dicom.Network.DicomStatus (not served by any registry): the DIMSE status
// codes of PS3.7 Annex C, compared by code, with the state each code range stands for.
namespace Dicom.Network
{
    public enum DicomState { Success, Cancel, Pending, Warning, Failure }

    public sealed class DicomStatus
    {
        public static readonly DicomStatus Success = new DicomStatus(0x0000, DicomState.Success, "Success");
        public static readonly DicomStatus Pending = new DicomStatus(0xFF00, DicomState.Pending, "Pending");
        public static readonly DicomStatus QueryRetrieveOptionalKeysNotSupported = new DicomStatus(0xFF01, DicomState.Pending, "Optional keys not supported");
        public static readonly DicomStatus Cancel = new DicomStatus(0xFE00, DicomState.Cancel, "Cancel");
        public static readonly DicomStatus ProcessingFailure = new DicomStatus(0x0110, DicomState.Failure, "Processing failure");
        public static readonly DicomStatus SOPClassNotSupported = new DicomStatus(0x0122, DicomState.Failure, "SOP class not supported");

        public DicomStatus(ushort code, DicomState state, string description)
        {
            Code = code;
            State = state;
            Description = description;
        }

        public ushort Code { get; }
        public DicomState State { get; }
        public string Description { get; }

        /// <summary>The status a response carries, by its code (PS3.7 C.1 to C.4).</summary>
        public static DicomStatus Lookup(ushort code)
        {
            foreach (var known in new[] { Success, Pending, QueryRetrieveOptionalKeysNotSupported, Cancel, ProcessingFailure, SOPClassNotSupported })
                if (known.Code == code) return known;
            var warning = code == 0x0001 || code == 0x0107 || code == 0x0116 || (code & 0xF000) == 0xB000;
            return new DicomStatus(code, warning ? DicomState.Warning : DicomState.Failure, warning ? "Warning" : "Failure");
        }

        public static bool operator ==(DicomStatus a, DicomStatus b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.Code == b.Code);
        public static bool operator !=(DicomStatus a, DicomStatus b) => !(a == b);
        public override bool Equals(object obj) => obj is DicomStatus s && s.Code == Code;
        public override int GetHashCode() => Code;
        public override string ToString() => $"{Description} [0x{Code:X4}]";
    }
}
