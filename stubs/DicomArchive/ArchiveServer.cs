// Stand-in for the remote DICOM archive that the X-ray journal (008) queries: the service class
// provider side. It accepts associations called by its own AE title for Verification and the
// study root C-FIND model (explicit or implicit VR little endian), answers C-ECHO,
// and answers each C-FIND with one pending response per matching file, then Success.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dicom;
using Dicom.IO;
using Dicom.Network;

namespace DicomArchive
{
    public class ArchiveServer
    {
        private static readonly string[] Supported = { DicomUids.Verification, DicomUids.StudyRootFind };

        private readonly TcpListener listener;
        private readonly string aeTitle;
        private readonly string folder;

        public ArchiveServer(int port, string aeTitle, string folder)
        {
            listener = new TcpListener(IPAddress.Any, port);
            this.aeTitle = aeTitle;
            this.folder = folder;
        }

        /// <summary>The port listened on (useful when 0 was given).</summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }                    // Stop()
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        private void Serve(TcpClient client)
        {
            using (var connection = new UpperLayerConnection(client) { ReadTimeout = 60000 })
            {
                try
                {
                    if (connection.ReadPdu(out var body) != UpperLayerConnection.AssociateRQ) return;
                    var request = UpperLayerConnection.ParseAssociate(body);
                    if (request.CalledAe != aeTitle)
                    {
                        connection.SendAssociateReject(1, 1, 7);      // permanent, service user, called AE title not recognized
                        return;
                    }
                    foreach (var pc in request.Contexts)
                    {
                        var ts = pc.TransferSyntaxes.Contains(DicomUids.ExplicitVRLittleEndian) ? DicomUids.ExplicitVRLittleEndian
                            : pc.TransferSyntaxes.Contains(DicomUids.ImplicitVRLittleEndian) ? DicomUids.ImplicitVRLittleEndian : null;
                        pc.Result = !Supported.Contains(pc.AbstractSyntax) ? (byte)3 : ts == null ? (byte)4 : (byte)0;
                        pc.TransferSyntaxes = new System.Collections.Generic.List<string> { ts ?? DicomUids.ImplicitVRLittleEndian };
                    }
                    connection.PeerMaxPdu = request.MaxPduLength;
                    connection.SendAssociate(new AssociationInfo { CallingAe = request.CallingAe, CalledAe = request.CalledAe, Contexts = request.Contexts }, false);

                    DimseMessage message;
                    while ((message = connection.ReadMessage()) != null)
                    {
                        var pc = request.Contexts.First(c => c.Id == message.ContextId);
                        if (message.Command.Field == DimseCommand.CEchoRQ)
                            connection.SendMessage(pc.Id, DimseCommand.Response(message.Command, 0x0000), null);
                        else if (message.Command.Field == DimseCommand.CFindRQ)
                            Find(connection, pc, message);
                    }
                    if (connection.LastPduType == UpperLayerConnection.ReleaseRQ) connection.SendReleaseResponse();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"Association ended: {e.Message}");
                }
            }
        }

        private void Find(UpperLayerConnection connection, PresentationContext pc, DimseMessage message)
        {
            ushort status = 0x0000;
            try
            {
                var query = DicomDatasetCodec.Decode(message.Dataset, pc.ExplicitVR);
                foreach (var match in ArchiveQuery.Run(query, folder))
                {
                    match.AddOrUpdate(DicomTag.QueryRetrieveLevel, "IMAGE");
                    connection.SendMessage(pc.Id, DimseCommand.Response(message.Command, 0xFF00), DicomDatasetCodec.Encode(match, pc.ExplicitVR));
                }
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"C-FIND failed: {e.Message}");
                status = 0xC000;                                         // unable to process
            }
            connection.SendMessage(pc.Id, DimseCommand.Response(message.Command, status), null);
        }
    }
}
