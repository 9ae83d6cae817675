// Stand-in for fo-dicom's network layer (not served by any registry): the DICOM upper layer of
// PS3.8 (A-ASSOCIATE-RQ/AC/RJ, P-DATA-TF, A-RELEASE-RQ/RP, A-ABORT) over a TCP stream, shared by
// the clients here and the archive stand-in (stubs/DicomArchive).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace Dicom.Network
{
    internal static class DicomUids
    {
        public const string ApplicationContext = "1.2.840.10008.3.1.1.1";
        public const string ImplicitVRLittleEndian = "1.2.840.10008.1.2";
        public const string ExplicitVRLittleEndian = "1.2.840.10008.1.2.1";
        public const string Verification = "1.2.840.10008.1.1";
        public const string StudyRootFind = "1.2.840.10008.5.1.4.1.2.2.1";
        /// <summary>
        /// These fixed values go into every A-ASSOCIATE-RQ and -AC in place of the implementation
        /// class UID and version name that fo-dicom sends for itself.
        /// </summary>
        public const string ImplementationClass = "2.25.272774795143386742178602551879913533122";
        public const string ImplementationVersion = "DICOM_STANDIN_1";
    }

    internal sealed class PresentationContext
    {
        public byte Id;
        public string AbstractSyntax;
        public List<string> TransferSyntaxes = new List<string>();
        /// <summary>0 acceptance, 3 abstract syntax not supported, 4 transfer syntaxes not supported.</summary>
        public byte Result;
        public string AcceptedTransferSyntax => TransferSyntaxes.FirstOrDefault();
        public bool ExplicitVR => AcceptedTransferSyntax == DicomUids.ExplicitVRLittleEndian;
    }

    internal sealed class AssociationInfo
    {
        public string CallingAe = "";
        public string CalledAe = "";
        public List<PresentationContext> Contexts = new List<PresentationContext>();
        public uint MaxPduLength = 16384;
    }

    /// <summary>One DIMSE message as it arrives: the presentation context, the command set and the
    /// data set bytes (null when the command says there is none).</summary>
    internal sealed class DimseMessage
    {
        public byte ContextId;
        public DimseCommand Command;
        public byte[] Dataset;
    }

    internal sealed class UpperLayerConnection : IDisposable
    {
        public const byte AssociateRQ = 1, AssociateAC = 2, AssociateRJ = 3, PData = 4, ReleaseRQ = 5, ReleaseRP = 6, Abort = 7;

        private readonly TcpClient tcp;
        private readonly Stream stream;

        public UpperLayerConnection(TcpClient tcp)
        {
            this.tcp = tcp;
            stream = tcp.GetStream();
        }

        /// <summary>The peer's maximum P-DATA-TF length (0: no limit).</summary>
        public uint PeerMaxPdu { get; set; }

        /// <summary>Read timeout in milliseconds for each PDU (-1 or 0: none).</summary>
        public int ReadTimeout { set { tcp.ReceiveTimeout = value > 0 ? value : 0; } }

        /// <summary>The PDU type of the last PDU read that was not P-DATA-TF.</summary>
        public byte LastPduType { get; private set; }

        public void Dispose() => tcp.Close();

        // ---- PDU framing -------------------------------------------------------------------------

        public byte ReadPdu(out byte[] body)
        {
            var header = ReadExactly(6);
            var length = (int)ReadUInt32BE(header, 2);
            body = ReadExactly(length);
            return header[0];
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new IOException("Connection closed by the peer");
                read += n;
            }
            return buffer;
        }

        private void WritePdu(byte type, byte[] body)
        {
            var pdu = new byte[6 + body.Length];
            pdu[0] = type;
            WriteUInt32BE(pdu, 2, (uint)body.Length);
            Buffer.BlockCopy(body, 0, pdu, 6, body.Length);
            stream.Write(pdu, 0, pdu.Length);
            stream.Flush();
        }

        public void SendReleaseRequest() => WritePdu(ReleaseRQ, new byte[4]);
        public void SendReleaseResponse() => WritePdu(ReleaseRP, new byte[4]);

        /// <summary>A-ABORT from the service user; never throws, the connection may be gone.</summary>
        public void SendAbort()
        {
            try { WritePdu(Abort, new byte[4]); } catch { }
        }

        public void SendAssociateReject(byte result, byte source, byte reason) => WritePdu(AssociateRJ, new byte[] { 0, result, source, reason });

        // ---- A-ASSOCIATE-RQ / AC (PS3.8 9.3.2, 9.3.3) ----------------------------------------------

        public void SendAssociate(AssociationInfo info, bool request)
        {
            var body = new MemoryStream();
            body.Write(new byte[] { 0, 1, 0, 0 }, 0, 4);                      // protocol version 1, reserved
            body.Write(AeBytes(info.CalledAe), 0, 16);
            body.Write(AeBytes(info.CallingAe), 0, 16);
            body.Write(new byte[32], 0, 32);
            WriteItem(body, 0x10, Encoding.ASCII.GetBytes(DicomUids.ApplicationContext));
            foreach (var pc in info.Contexts)
            {
                var item = new MemoryStream();
                item.Write(new byte[] { pc.Id, 0, request ? (byte)0 : pc.Result, 0 }, 0, 4);
                if (request) WriteItem(item, 0x30, Encoding.ASCII.GetBytes(pc.AbstractSyntax));
                foreach (var ts in request ? pc.TransferSyntaxes : pc.TransferSyntaxes.Take(1))
                    WriteItem(item, 0x40, Encoding.ASCII.GetBytes(ts));
                WriteItem(body, request ? (byte)0x20 : (byte)0x21, item.ToArray());
            }
            var user = new MemoryStream();
            var max = new byte[4];
            WriteUInt32BE(max, 0, info.MaxPduLength);
            WriteItem(user, 0x51, max);
            WriteItem(user, 0x52, Encoding.ASCII.GetBytes(DicomUids.ImplementationClass));
            WriteItem(user, 0x55, Encoding.ASCII.GetBytes(DicomUids.ImplementationVersion));
            WriteItem(body, 0x50, user.ToArray());
            WritePdu(request ? AssociateRQ : AssociateAC, body.ToArray());
        }

        /// <summary>Reads the body of an A-ASSOCIATE-RQ or -AC.</summary>
        public static AssociationInfo ParseAssociate(byte[] body)
        {
            var info = new AssociationInfo
            {
                CalledAe = Encoding.ASCII.GetString(body, 4, 16).Trim(),
                CallingAe = Encoding.ASCII.GetString(body, 20, 16).Trim(),
                MaxPduLength = 0,
            };
            foreach (var (type, value) in ReadItems(body, 68, body.Length))
            {
                if (type == 0x20 || type == 0x21)
                {
                    var pc = new PresentationContext { Id = value[0], Result = type == 0x21 ? value[2] : (byte)0 };
                    foreach (var (subType, subValue) in ReadItems(value, 4, value.Length))
                    {
                        if (subType == 0x30) pc.AbstractSyntax = Uid(subValue);
                        else if (subType == 0x40) pc.TransferSyntaxes.Add(Uid(subValue));
                    }
                    info.Contexts.Add(pc);
                }
                else if (type == 0x50)
                {
                    // Only the maximum length sub-item is read from the user information; fo-dicom
                    // also takes the peer's implementation class UID and version name and the
                    // asynchronous operations item, which are ignored here.
                    foreach (var (subType, subValue) in ReadItems(value, 0, value.Length))
                    {
                        if (subType == 0x51 && subValue.Length == 4) info.MaxPduLength = ReadUInt32BE(subValue, 0);
                    }
                }
            }
            return info;
        }

        private static IEnumerable<(byte, byte[])> ReadItems(byte[] data, int offset, int end)
        {
            while (offset + 4 <= end)
            {
                int length = (data[offset + 2] << 8) | data[offset + 3];
                var value = new byte[length];
                Buffer.BlockCopy(data, offset + 4, value, 0, length);
                yield return (data[offset], value);
                offset += 4 + length;
            }
        }

        private static void WriteItem(Stream s, byte type, byte[] value)
        {
            s.Write(new byte[] { type, 0, (byte)(value.Length >> 8), (byte)value.Length }, 0, 4);
            s.Write(value, 0, value.Length);
        }

        private static string Uid(byte[] value) => Encoding.ASCII.GetString(value).TrimEnd('\0', ' ');

        private static byte[] AeBytes(string ae) => Encoding.ASCII.GetBytes((ae ?? "").PadRight(16).Substring(0, 16));

        // ---- P-DATA-TF (PS3.8 9.3.5, E.2) ----------------------------------------------------------

        /// <summary>Sends the command (always implicit VR little endian) and the data set, each cut
        /// into PDVs that fit the peer's maximum PDU length.</summary>
        public void SendMessage(byte contextId, DimseCommand command, byte[] dataset)
        {
            command.HasDataset = dataset != null;
            SendFragments(contextId, command.Encode(), 0x01);
            if (dataset != null) SendFragments(contextId, dataset, 0x00);
        }

        private void SendFragments(byte contextId, byte[] data, byte control)
        {
            int max = PeerMaxPdu == 0 || PeerMaxPdu > 1 << 20 ? 1 << 20 : (int)PeerMaxPdu;
            int chunk = max - 6, offset = 0;
            do
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length == data.Length;
                var body = new byte[6 + length];
                WriteUInt32BE(body, 0, (uint)(length + 2));
                body[4] = contextId;
                body[5] = (byte)(control | (last ? 0x02 : 0x00));
                Buffer.BlockCopy(data, offset, body, 6, length);
                WritePdu(PData, body);
                offset += length;
            } while (offset < data.Length);
        }

        /// <summary>Reads PDUs until one whole DIMSE message has arrived. Returns null when another
        /// PDU comes instead (its type is in LastPduType); an A-ABORT throws.</summary>
        public DimseMessage ReadMessage()
        {
            var command = new MemoryStream();
            MemoryStream dataset = null;
            var message = new DimseMessage();
            while (true)
            {
                var type = ReadPdu(out var body);
                // A peer's A-ABORT ends up as a plain IOException here, where fo-dicom raises
                // DicomAssociationAbortedException.
                if (type == Abort) throw new IOException("Association aborted by the peer");
                if (type != PData)
                {
                    LastPduType = type;
                    return null;
                }
                for (int offset = 0; offset + 6 <= body.Length;)
                {
                    int length = (int)ReadUInt32BE(body, offset);
                    message.ContextId = body[offset + 4];
                    byte control = body[offset + 5];
                    var target = (control & 0x01) != 0 ? command : (dataset = dataset ?? new MemoryStream());
                    target.Write(body, offset + 6, length - 2);
                    offset += 4 + length;
                    if ((control & 0x02) == 0) continue;
                    if ((control & 0x01) != 0)
                    {
                        message.Command = DimseCommand.Decode(command.ToArray());
                        if (!message.Command.HasDataset) return message;
                    }
                    else
                    {
                        message.Dataset = dataset.ToArray();
                        return message;
                    }
                }
            }
        }

        private static uint ReadUInt32BE(byte[] b, int o) => (uint)(b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]);

        private static void WriteUInt32BE(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }
    }
}
