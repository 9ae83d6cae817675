/*
 * Queries a remote DICOM peer with an image-level C-FIND and turns the answers into
 * XrayJournalModel rows. GetData builds the query from optional filters and the connection values
 * in Settings. It collects every response dataset into a shared list and returns a copy of it.
 * Dicom2Model then maps each dataset to display strings, using fixed fallbacks for missing tags,
 * and formats dates and times through FormatDate and FormatTime.
 */
using Dicom;
using Dicom.Network;
using Dicom.Network.Client;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace XrayJornal
{
    class DicomUtils
    {
        public static List<DicomDataset> GetData(DateTime? start, DateTime? end, string patientName, string patientID, DateTime? patientDob,int sortOrder)
        {
            List<DicomDataset> ds = new List<DicomDataset>();

            DicomClient client = new DicomClient(Settings.RemoteHost, Settings.RemotePort, false, Settings.LocalAET, Settings.RemoteAET,5000,10000);
            DicomCFindRequest request = new DicomCFindRequest(DicomQueryRetrieveLevel.Image);

            // An empty name or ID is sent as the wildcard "*", which matches every value.
            if (string.IsNullOrEmpty(patientName))
                patientName = "*";
            if (string.IsNullOrEmpty(patientID))
                patientID = "*";


            request.Dataset.AddOrUpdate(DicomTag.PatientName, patientName);
            request.Dataset.AddOrUpdate(DicomTag.PatientID, patientID);

            if (patientDob.HasValue)
                request.Dataset.AddOrUpdate(DicomTag.PatientBirthDate, patientDob);

            DicomDateRange studyDate = new DicomDateRange();

            if (start.HasValue)
                studyDate.Minimum = start.Value;
            if (end.HasValue)
                studyDate.Maximum = end.Value;

            // When both bounds are equal, a single date is sent instead of a range.
            if (studyDate.Minimum == studyDate.Maximum)
                request.Dataset.AddOrUpdate(DicomTag.StudyDate, studyDate.Minimum);
            else
                request.Dataset.AddOrUpdate(DicomTag.StudyDate, studyDate);




            if (patientDob.HasValue)
            {
                request.Dataset.AddOrUpdate(new DicomDate(DicomTag.PatientBirthDate, patientDob.Value));
            }


            // The sort order and the local AE title travel as strings in the private tags
            // (0009,0020) and (0009,0021).
            request.Dataset.AddOrUpdate(DicomTag.Parse("(0009,0020)"), sortOrder.ToString());
            request.Dataset.AddOrUpdate(DicomTag.Parse("(0009,0021)"), Settings.LocalAET);


            // Responses are added from the client's callback, so the list is locked. Each dataset
            // is cloned before it is stored.
            request.OnResponseReceived += (rq, response) =>
            {
                if (response.HasDataset)
                    lock (ds)
                        ds.Add(response.Dataset.Clone());
            };

            // Wait(30000) blocks for at most 30 seconds, and on timeout whatever has arrived is
            // returned. Failures from the task arrive wrapped in an AggregateException, which is
            // why its inner message is shown. After the error box, the collected list is still
            // returned.
            client.AddRequestAsync(request).Wait();
            try
            {
                client.SendAsync().Wait(30000);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.InnerException?.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // A copy is returned, so answers still arriving after the wait go to ds alone.
            lock (ds)
                return new List<DicomDataset>(ds);
        }

        /// <summary>
        /// Lazy through yield return, so each dataset is mapped only when the sequence is
        /// enumerated, and again on every enumeration.
        /// </summary>
        public static IEnumerable<XrayJournalModel> Dicom2Model(IEnumerable<DicomDataset> data)
        {
            foreach (DicomDataset item in data)
            {
                // In DICOM person names, '^' separates the name components, so "Doe^John" becomes
                // "Doe John". AcqNumber gets a "#" prefix, so an acquisition number of 3 becomes
                // "#3".
                yield return new XrayJournalModel
                {
                    InstanceUID = item.GetSingleValueOrDefault(DicomTag.SOPInstanceUID, "X"),
                    PatientName = item.GetSingleValueOrDefault(DicomTag.PatientName, "X").Replace('^', ' '),
                    PatientID = item.GetSingleValueOrDefault(DicomTag.PatientID, "X"),
                    PatientSex = item.GetSingleValueOrDefault(DicomTag.PatientSex, "O"),
                    PatientDOB = FormatDate(item.GetSingleValueOrDefault(DicomTag.PatientBirthDate, "00000000")),
                    StudyDateTime = FormatDate(item.GetSingleValueOrDefault(DicomTag.StudyDate, "X")) + " - " + FormatTime(item.GetSingleValueOrDefault(DicomTag.StudyTime, "0000")),
                    BodyPart = item.GetSingleValueOrDefault(DicomTag.BodyPartExamined, "X"),
                    AcqNumber = "#" + item.GetSingleValueOrDefault(DicomTag.AcquisitionNumber, "0"),
                    KVP = item.GetSingleValueOrDefault(DicomTag.KVP, "0"),
                    MAS = item.GetSingleValueOrDefault(DicomTag.ExposureInuAs, "0"),
                    Dose = item.GetSingleValueOrDefault(DicomTag.ImageAndFluoroscopyAreaDoseProduct, 0.0f)
                };
            }
        }
        /// <summary>
        /// Converts a DICOM date in yyyyMMdd form to the current culture's short date. Anything
        /// else, including the fallbacks "00000000" and "X", returns an empty string.
        /// </summary>
        private static string FormatDate(string date)
        {
            DateTime dt;
            if (DateTime.TryParseExact(date, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dt))
                return dt.ToShortDateString();
            return "";
        }
        /// <summary>
        /// Accepts a time with or without one to six fractional second digits, such as 143005,
        /// 143005.12 or 143005.123456; other forms become empty.
        /// </summary>
        private static string FormatTime(string time)
        {
            // The StudyTime fallback "0000" matches neither pattern, so StudyDateTime then ends in
            // " - " with no time after it.
            DateTime dt;
            if (DateTime.TryParseExact(time, "HHmmss", null, System.Globalization.DateTimeStyles.None, out dt))
                return dt.ToShortTimeString();
            if (DateTime.TryParseExact(time, "HHmmss.FFFFFF", null, System.Globalization.DateTimeStyles.None, out dt))
                return dt.ToShortTimeString();
            return "";
        }
    }
}
