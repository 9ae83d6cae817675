/*
 * Sends queued DICOM files to remote nodes. HandleSendImages reads small queue files from the
 * outgoing folder, each naming a file and a destination, and passes them to SendImage. SendImage
 * sends either through an external DicomSend.exe process or through a fo-dicom C-STORE request.
 * Both paths are bounded by ImageSendTimeout minutes. A queue file is deleted only after a
 * successful send, so failed sends are retried on the next call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Authentication;
using System.Xml.Serialization;
using Dicom;
using Dicom.Imaging;
using Dicom.IO.Buffer;
using Dicom.Network;
using Dicom.Log;
using NLog;
using PARISMessage;
using PARISMessage.Model;




// ReSharper disable once CheckNamespace
namespace PARISMessageHandler
{
    using System.Timers;

    public class DicomHandler : IDicomHandler
    {
        private static NLog.Logger logger = NLog.LogManager.GetLogger("message");
        private static string[] filesToSearch = new string[] { ".dcm", ".sr" };
        public static int ImageSendTimeout = 5; //minutes
        public static bool UseExeToSendImages = false; 

        /// <summary>
        /// Returns true only when the external process exits with code 0 or the C-STORE response
        /// reports Success. Timeouts, missing responses and exceptions all give false.
        /// </summary>
        public bool SendImage(string host, int port, string calledAET, string callingAet, string imageFile, bool useDicomSend=false)
        {
            string dicomSendPath;
            string sendingArgs;
            bool retVal = false;
            try
            {
                if (useDicomSend)
                {
                    dicomSendPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\DicomSend.exe";
                    if (!File.Exists(dicomSendPath))
                    {
                        logger.Error($"A file {dicomSendPath} does not exists. Sending in regular mode...");
                        // Falls back to the built-in sender when the executable is missing next to
                        // the application, so the call still goes through.
                        return SendImage(host, port, calledAET, callingAet, imageFile, false);
                    }

                    // The file path is quoted so paths with spaces stay one argument.
                    sendingArgs = $"{host} {port} {calledAET} {callingAet} \"{imageFile}\"";

                    var startDicomSend = new ProcessStartInfo
                    {
                        Arguments = sendingArgs,
                        FileName = dicomSendPath,
                        UseShellExecute = true,
                    };

                    var processSendT = new Process {StartInfo = startDicomSend};
                    processSendT.Start();

                    // Minutes are converted to milliseconds: the default 5 gives 300000 ms. A
                    // process still running after that is killed and counted as failed.
                    processSendT.WaitForExit(ImageSendTimeout*60*1000);
                    try
                    {
                        if (processSendT.HasExited)
                            retVal = processSendT.ExitCode == 0;
                        else
                        {
                            processSendT.Kill();
                            retVal = false;
                        }

                    }
                    catch
                    {
                        processSendT.Kill();
                        retVal = false;
                    }
                    processSendT.Dispose();
                }
                else
                {
                    var dClient = new DicomClient();
                    dClient.Logger = Dicom.Log.LogManager.Default.GetLogger("dicom");
                    var readDicomFile = DicomFile.Open(imageFile);
                    var dicomStoreRequest = new DicomCStoreRequest(readDicomFile);
                    DicomStatus retStat = null;
                    // retVal stays false unless a response arrives, so an aborted association
                    // counts as a failure.
                    dicomStoreRequest.OnResponseReceived += (DicomCStoreRequest req, DicomCStoreResponse response) =>
                    {
                        retStat = response.Status;
                        retVal = (response.Status == DicomStatus.Success);

                    };
                    dClient.AddRequest(dicomStoreRequest);

                    using (var timeout = new System.Timers.Timer(ImageSendTimeout * 60 * 1000))
                    {
                        // AutoReset is false so the timer fires at most once; when it fires it
                        // aborts the association, which makes Send return.
                        timeout.AutoReset = false;
                        timeout.Elapsed += (object sender, ElapsedEventArgs e1) =>
                        {
                            timeout.Stop();
                            dClient.Abort();
                            logger.Error("Sending has been aborted due to timeout");
                        };

                        timeout.Start();

                        dClient.Send(host, port, false, callingAet, calledAET);
                        timeout.Stop();
                    }


                    readDicomFile = null;
                }

                if (retVal)
                    logger.Info("Successfully sent dicom file: " + imageFile);
                else
                    logger.Error("File: " + imageFile + " could not be sent!");

                return retVal;
            }
            catch (Exception E)
            {
                logger.Error("SIM " + E.Message);
                return false;
            }
            
        }

        public void HandleSendImages()
        {
            Dicom.Log.LogManager.Default = new NLogManager();
            var pathDicomQueue = TicketHandler.TicketOutGoingPath + "\\DicomQueue";
            // Only the top level of the queue folder is scanned, and every file there is treated
            // as a queue entry.
            var filesQueued = Directory.GetFiles(pathDicomQueue, "*.*", SearchOption.TopDirectoryOnly);

            foreach (var dicomFileInfo in filesQueued)
            {
                try
                {
                    var logLines = File.ReadAllLines(dicomFileInfo);
                    if (logLines.Length < 4)
                    {
                        logger.Error($"File {dicomFileInfo} has less than 4 lines");
                        continue;
                    }

                    if (SendImage(logLines[2], Convert.ToInt32(logLines[3]), logLines[1], "VARIOSTORAGE",
                        logLines[0], UseExeToSendImages))
                    {
                        File.Delete(dicomFileInfo);
                    }
                }
                catch (SystemException E)
                {
                    logger.Error("HANDLESendImages: " + E.Message);
                }

            }
        }

    }

    public struct DicomRule
    {
        public DicomTag Tag;
        public string TagValue;
    }

    public interface IDicomHandler
    {
        void HandleSendImages();
        bool SendImage(String host, int port, String calledAET, string callingAet, string imageFile, Boolean useDicomSend = false);
    }

    /// <summary>
    /// Clock times as "HH:mm" text, as stored in rule files; GetSlotsForToday turns them into
    /// today's dates.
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
