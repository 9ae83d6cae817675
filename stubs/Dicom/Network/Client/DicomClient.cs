// Stand-in for fo-dicom's asynchronous client Dicom.Network.Client.DicomClient (not served by any
// registry): requests are queued, then sent on one association (see DicomServiceUser).
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Dicom.Network.Client
{
    public class DicomClient
    {
        private readonly List<DicomRequest> requests = new List<DicomRequest>();
        private readonly string host, callingAe, calledAe;
        private readonly int port, requestTimeoutMs, releaseTimeoutMs;
        private readonly bool useTls;

        /// <param name="requestTimeoutMs">Bounds the connect and each wait for an answer.</param>
        /// <param name="releaseTimeoutMs">Bounds the wait for the release answer.</param>
        public DicomClient(string host, int port, bool useTls, string callingAe, string calledAe, int requestTimeoutMs, int releaseTimeoutMs)
        {
            this.host = host;
            this.port = port;
            this.useTls = useTls;
            this.callingAe = callingAe;
            this.calledAe = calledAe;
            this.requestTimeoutMs = requestTimeoutMs;
            this.releaseTimeoutMs = releaseTimeoutMs;
        }

        public Task AddRequestAsync(DicomRequest request)
        {
            lock (requests) requests.Add(request);
            return Task.CompletedTask;
        }

        public Task SendAsync(CancellationToken cancellationToken = default)
        {
            DicomRequest[] queued;
            lock (requests)
            {
                queued = requests.ToArray();
                requests.Clear();
            }
            return Task.Run(() => DicomServiceUser.Run(host, port, useTls, callingAe, calledAe, queued,
                requestTimeoutMs, releaseTimeoutMs, cancellationToken, null));
        }
    }
}
