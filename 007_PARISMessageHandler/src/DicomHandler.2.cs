using System;
using Dicom;

namespace PARISMessageHandler
{
    public struct DicomRule
    {
        /// <summary>
        /// Tag and value form one matching rule applied to an image's tags.
        /// </summary>
        public DicomTag Tag;
        public string TagValue;
    }

    public interface IDicomHandler
    {
        void HandleSendImages();
        /// <summary>
        /// Returns a success flag; useDicomSend defaults to false, so callers opt in explicitly.
        /// </summary>
        bool SendImage(String host, int port, String calledAET, string callingAet, string imageFile, Boolean useDicomSend = false);
    }

    /// <summary>
    /// Start and End stay strings here; TimeIntervalDates carries the parsed DateTime form.
    /// </summary>
    public struct TimeInterval
    {
        public String Start;
        public String End;
    }
    public struct TimeIntervalDates
    {
        public DateTime Start;
        public DateTime End;
    }
}
