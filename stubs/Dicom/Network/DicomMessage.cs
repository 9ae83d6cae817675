// Stand-in for fo-dicom's DIMSE messages (not served by any registry): the request and response
// bases the C-STORE and C-FIND messages build on, and the query/retrieve level the journal queries at.
namespace Dicom.Network
{
    public enum DicomQueryRetrieveLevel { Image }

    public abstract class DicomMessage
    {
        public DicomDataset Dataset { get; set; }
        public bool HasDataset => Dataset != null;
    }

    public abstract class DicomRequest : DicomMessage
    {
        /// <summary>The abstract syntax the association needs for this request.</summary>
        internal abstract string SopClassUid { get; }

        internal abstract DimseCommand CreateCommand(ushort messageId);

        /// <summary>Called for each response: the pending ones, then the final one.</summary>
        internal abstract void PostResponse(DicomStatus status, DicomDataset dataset);
    }

    public abstract class DicomResponse : DicomMessage
    {
        public DicomStatus Status { get; internal set; }
    }
}
