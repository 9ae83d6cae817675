// Stand-in for fo-dicom's Dicom.Network.DicomStatus (not served by any registry): the DIMSE status
// codes of PS3.7 Annex C, compared by code, with the state each code range stands for.
namespace Dicom.Network
{
    public enum DicomState { Success, Cancel, Pending, Warning, Failure }

    public sealed class DicomStatus
    {
        public static readonly DicomStatus Success = new DicomStatus(0x0000, DicomState.Success);
        public static readonly DicomStatus SOPClassNotSupported = new DicomStatus(0x0122, DicomState.Failure);

        private DicomStatus(ushort code, DicomState state)
        {
            Code = code;
            State = state;
        }

        public ushort Code { get; }
        public DicomState State { get; }

        /// <summary>The status a response carries, classified by its code (PS3.7 C.1 to C.4).</summary>
        public static DicomStatus Lookup(ushort code)
        {
            var state = code == 0x0000 ? DicomState.Success
                : code == 0xFF00 || code == 0xFF01 ? DicomState.Pending
                : code == 0xFE00 ? DicomState.Cancel
                : code == 0x0001 || code == 0x0107 || code == 0x0116 || (code & 0xF000) == 0xB000 ? DicomState.Warning
                : DicomState.Failure;
            return new DicomStatus(code, state);
        }

        public static bool operator ==(DicomStatus a, DicomStatus b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.Code == b.Code);
        public static bool operator !=(DicomStatus a, DicomStatus b) => !(a == b);
        public override bool Equals(object obj) => obj is DicomStatus s && s.Code == Code;
        public override int GetHashCode() => Code;
        public override string ToString() => $"{State} [0x{Code:X4}]";
    }
}
