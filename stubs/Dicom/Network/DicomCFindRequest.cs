// Stand-in for fo-dicom's C-FIND messages (not served by any registry): a query at one level of
// the study root information model, answered by pending responses with a data set each and a
// final status (PS3.4 C.4.1).
namespace Dicom.Network
{
    public class DicomCFindRequest : DicomRequest
    {
        public delegate void ResponseDelegate(DicomCFindRequest request, DicomCFindResponse response);

        public ResponseDelegate OnResponseReceived;

        public DicomCFindRequest(DicomQueryRetrieveLevel level)
        {
            Dataset = new DicomDataset();
            Dataset.AddOrUpdate(DicomTag.QueryRetrieveLevel, level.ToString().ToUpperInvariant());
        }

        internal override string SopClassUid => DicomUids.StudyRootFind;

        internal override DimseCommand CreateCommand(ushort messageId) =>
            DimseCommand.Request(DimseCommand.CFindRQ, messageId, SopClassUid);

        internal override void PostResponse(DicomStatus status, DicomDataset dataset) =>
            OnResponseReceived?.Invoke(this, new DicomCFindResponse { Status = status, Dataset = dataset });
    }

    public class DicomCFindResponse : DicomResponse
    {
    }
}
