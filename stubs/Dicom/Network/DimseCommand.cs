// Stand-in for fo-dicom's DIMSE command handling (not served by any registry): the command set
// (group 0000) of PS3.7 section 9.3, always encoded implicit VR little endian with its
// CommandGroupLength first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dicom.Network
{
    internal sealed class DimseCommand
    {
        public const ushort AffectedSOPClassUID = 0x0002, CommandField = 0x0100, MessageID = 0x0110,
            MessageIDBeingRespondedTo = 0x0120, Priority = 0x0700, CommandDataSetType = 0x0800,
            Status = 0x0900, AffectedSOPInstanceUID = 0x1000;

        /// <summary>Command fields of the requests; a response's is the request's with bit 15 set.</summary>
        public const ushort CStoreRQ = 0x0001, CFindRQ = 0x0020, CEchoRQ = 0x0030;

        // Elements of VR US; the group length is UL; every other element here is a string.
        private static readonly HashSet<ushort> UsElements = new HashSet<ushort>
            { 0x0100, 0x0110, 0x0120, 0x0700, 0x0800, 0x0900 };

        private readonly SortedDictionary<ushort, object> elements = new SortedDictionary<ushort, object>();

        public object this[ushort element]
        {
            get => elements.TryGetValue(element, out var v) ? v : null;
            set { if (value == null) elements.Remove(element); else elements[element] = value; }
        }

        public ushort Field => (ushort)(this[CommandField] ?? (ushort)0);
        public ushort StatusCode => (ushort)(this[Status] ?? (ushort)0);
        public string SopClassUid => this[AffectedSOPClassUID] as string;

        public bool HasDataset
        {
            get => (ushort)(this[CommandDataSetType] ?? (ushort)0x0101) != 0x0101;
            set => this[CommandDataSetType] = value ? (ushort)0x0000 : (ushort)0x0101;
        }

        public static DimseCommand Request(ushort field, ushort messageId, string sopClassUid)
        {
            var c = new DimseCommand();
            c[CommandField] = field;
            c[MessageID] = messageId;
            c[AffectedSOPClassUID] = sopClassUid;
            if (field != CEchoRQ) c[Priority] = (ushort)0;
            return c;
        }

        public static DimseCommand Response(DimseCommand request, ushort status)
        {
            var c = new DimseCommand();
            c[CommandField] = (ushort)(request.Field | 0x8000);
            c[MessageIDBeingRespondedTo] = request[MessageID];
            c[AffectedSOPClassUID] = request.SopClassUid;
            c[AffectedSOPInstanceUID] = request[AffectedSOPInstanceUID];
            c[Status] = status;
            return c;
        }

        public byte[] Encode()
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            foreach (var e in elements.Where(e => e.Key != 0))
            {
                byte[] value = e.Value is ushort us ? BitConverter.GetBytes(us) : Encoding.ASCII.GetBytes((string)e.Value);
                bool pad = value.Length % 2 == 1;
                w.Write((ushort)0); w.Write(e.Key); w.Write((uint)(value.Length + (pad ? 1 : 0)));
                w.Write(value);
                if (pad) w.Write(e.Key == AffectedSOPClassUID || e.Key == AffectedSOPInstanceUID ? (byte)0 : (byte)' ');
            }
            var all = new MemoryStream();
            var wa = new BinaryWriter(all);
            wa.Write((ushort)0); wa.Write((ushort)0); wa.Write(4u); wa.Write((uint)body.Length);
            body.WriteTo(all);
            return all.ToArray();
        }

        public static DimseCommand Decode(byte[] data)
        {
            var c = new DimseCommand();
            for (int o = 0; o + 8 <= data.Length;)
            {
                ushort element = BitConverter.ToUInt16(data, o + 2);
                int length = BitConverter.ToInt32(data, o + 4);
                // Any element outside UsElements, or a US element whose length is not 2, is kept
                // as an ASCII string, so an AT or UL command element arrives as text; fo-dicom
                // decodes each command element by its dictionary VR.
                if (element != 0)
                    c[element] = UsElements.Contains(element) && length == 2
                        ? (object)BitConverter.ToUInt16(data, o + 8)
                        : Encoding.ASCII.GetString(data, o + 8, length).TrimEnd('\0', ' ');
                o += 8 + length;
            }
            return c;
        }
    }
}
