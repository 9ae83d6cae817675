// Stand-in for fo-dicom's C-STORE messages (not served by any registry): stores one DICOM file's
// data set under its own SOP class and instance UIDs (PS3.7 9.1.1).
namespace Dicom.Network
{
    public class DicomCStoreRequest : DicomRequest
    {
        public delegate void ResponseDelegate(DicomCStoreRequest request, DicomCStoreResponse response);

        public ResponseDelegate OnResponseReceived;

        public DicomCStoreRequest(DicomFile file)
        {
            Dataset = file.Dataset;
        }

        internal override string SopClassUid => Dataset.GetSingleValueOrDefault(DicomTag.SOPClassUID, "");

        internal override DimseCommand CreateCommand(ushort messageId)
        {
            var command = DimseCommand.Request(DimseCommand.CStoreRQ, messageId, SopClassUid);
            command[DimseCommand.AffectedSOPInstanceUID] = Dataset.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, "");
            return command;
        }

        internal override void PostResponse(DicomStatus status, DicomDataset dataset) =>
            OnResponseReceived?.Invoke(this, new DicomCStoreResponse { Status = status, Dataset = dataset });
    }

    public class DicomCStoreResponse : DicomResponse
    {
    }
}
