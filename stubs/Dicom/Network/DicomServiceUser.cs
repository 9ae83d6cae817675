// Stand-in for fo-dicom's client association handling (not served by any registry): one
// association as a service class user. It proposes a presentation context per abstract syntax the
// requests need (explicit and implicit VR little endian), sends each request as P-DATA, hands on
// every response until the final (non-pending) status, then releases. A timeout, an abort or a
// failure sends A-ABORT and throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dicom.IO;

namespace Dicom.Network
{
    internal static class DicomServiceUser
    {
        /// <param name="requestTimeoutMs">Bounds the connect and each wait for the peer; -1: none.</param>
        /// <param name="releaseTimeoutMs">Bounds the wait for A-RELEASE-RP.</param>
        public static void Run(string host, int port, bool useTls, string callingAe, string calledAe, IList<DicomRequest> requests,
            int requestTimeoutMs, int releaseTimeoutMs, CancellationToken abort, Action<string> log)
        {
            // TLS is refused with NotSupportedException before any connection is made; fo-dicom's
            // client can open the association over a TLS stream instead.
            if (useTls) throw new NotSupportedException("TLS is not supported");
            var tcp = new TcpClient();
            UpperLayerConnection connection = null;
            using (abort.Register(() => { connection?.SendAbort(); tcp.Close(); }))
            {
                try
                {
                    var connect = tcp.ConnectAsync(host, port);
                    if (Task.WaitAny(new Task[] { connect }, requestTimeoutMs > 0 ? requestTimeoutMs : -1, abort) < 0)
                        throw new TimeoutException($"No connection to {host}:{port} within {requestTimeoutMs} ms");
                    connect.GetAwaiter().GetResult();
                    connection = new UpperLayerConnection(tcp) { ReadTimeout = requestTimeoutMs };
                    Associate(connection, callingAe, calledAe, requests, releaseTimeoutMs, log);
                }
                catch (Exception)
                {
                    connection?.SendAbort();
                    tcp.Close();
                    if (abort.IsCancellationRequested) throw new OperationCanceledException("The association was aborted");
                    throw;
                }
                tcp.Close();
            }
        }

        private static void Associate(UpperLayerConnection connection, string callingAe, string calledAe, IList<DicomRequest> requests,
            int releaseTimeoutMs, Action<string> log)
        {
            var proposed = new AssociationInfo { CallingAe = callingAe, CalledAe = calledAe };
            byte id = 1;
            foreach (var syntax in requests.Select(r => r.SopClassUid).Distinct())
            {
                proposed.Contexts.Add(new PresentationContext
                {
                    Id = id,
                    AbstractSyntax = syntax,
                    TransferSyntaxes = { DicomUids.ExplicitVRLittleEndian, DicomUids.ImplicitVRLittleEndian },
                });
                id += 2;
            }
            connection.SendAssociate(proposed, true);
            var type = connection.ReadPdu(out var body);
            // A rejection surfaces here as a plain IOException carrying the result, source and
            // reason bytes in its message, where fo-dicom raises
            // DicomAssociationRejectedException.
            if (type == UpperLayerConnection.AssociateRJ)
                throw new IOException($"Association rejected by {calledAe} (result {body[1]}, source {body[2]}, reason {body[3]})");
            if (type != UpperLayerConnection.AssociateAC)
                throw new IOException($"Association not accepted by {calledAe} (PDU type {type})");
            var accepted = UpperLayerConnection.ParseAssociate(body);
            connection.PeerMaxPdu = accepted.MaxPduLength;
            log?.Invoke($"Association accepted by {calledAe}, {accepted.Contexts.Count(c => c.Result == 0)} presentation context(s)");

            ushort messageId = 1;
            foreach (var request in requests)
            {
                var context = accepted.Contexts.FirstOrDefault(c => c.Result == 0
                    && proposed.Contexts.Any(p => p.Id == c.Id && p.AbstractSyntax == request.SopClassUid));
                if (context == null)
                {
                    request.PostResponse(DicomStatus.SOPClassNotSupported, null);
                    continue;
                }
                var dataset = request.Dataset == null ? null : DicomDatasetCodec.Encode(request.Dataset, context.ExplicitVR);
                connection.SendMessage(context.Id, request.CreateCommand(messageId++), dataset);
                DicomStatus status;
                do
                {
                    var response = connection.ReadMessage()
                        ?? throw new IOException($"Unexpected PDU type {connection.LastPduType} while waiting for a response");
                    status = DicomStatus.Lookup(response.Command.StatusCode);
                    log?.Invoke($"Response {status}");
                    request.PostResponse(status, response.Dataset == null ? null : DicomDatasetCodec.Decode(response.Dataset, context.ExplicitVR));
                } while (status.State == DicomState.Pending);
            }

            connection.ReadTimeout = releaseTimeoutMs;
            connection.SendReleaseRequest();
            try
            {
                if (connection.ReadPdu(out _) != UpperLayerConnection.ReleaseRP) connection.SendAbort();
            }
            catch (IOException)
            {
                connection.SendAbort();      // no A-RELEASE-RP in time: the requests are done, abort instead
            }
        }
    }
}
