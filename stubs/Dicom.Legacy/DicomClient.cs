// Stand-in for fo-dicom's older synchronous client Dicom.Network.DicomClient (not served by any
// registry), kept in its own assembly so that only the caller of this older API sees it: requests
// are queued, Send runs them on one association and returns when it ends; Abort ends it from
// another thread.
using System.Collections.Generic;
using System.Threading;
using Dicom.Log;

namespace Dicom.Network
{
    public class DicomClient
    {
        private readonly List<DicomRequest> requests = new List<DicomRequest>();
        private readonly CancellationTokenSource abort = new CancellationTokenSource();

        public Logger Logger { get; set; }

        public void AddRequest(DicomRequest request)
        {
            lock (requests) requests.Add(request);
        }

        /// <summary>No timeout of its own (as its caller arms one and calls Abort); the wait for the
        /// release answer is bounded to ten seconds.</summary>
        public void Send(string host, int port, bool useTls, string callingAe, string calledAe)
        {
            DicomRequest[] queued;
            lock (requests)
            {
                queued = requests.ToArray();
                requests.Clear();
            }
            Logger?.Info("Sending {0} request(s) to {1}@{2}:{3}", queued.Length, calledAe, host, port);
            DicomServiceUser.Run(host, port, useTls, callingAe, calledAe, queued, -1, 10000, abort.Token, m => Logger?.Info(m));
        }

        public void Abort() => abort.Cancel();
    }
}
