// Stand-in for fo-dicom's dataset reader and writer (DICOM PS3.5 section 7): little endian, explicit or implicit VR,
// sequences written with undefined lengths, encapsulated pixel data kept as read. Also its file reference.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dicom.IO
{
    public sealed class FileReference
    {
        public FileReference(string fileName)
        {
            Name = fileName;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Reads and writes little endian only; fo-dicom also handles the explicit VR big endian
    /// transfer syntax, which this code can neither parse nor produce.
    /// </summary>
    internal static class DicomDatasetCodec
    {
        private const uint Undefined = 0xFFFFFFFF;

        /// <summary>The dataset without preamble and without group 0002 (the file meta information).</summary>
        public static byte[] Encode(DicomDataset dataset, bool explicitVR)
        {
            return Encode(dataset.Where(i => i.Tag.Group != 2), explicitVR, dataset.TextEncoding);
        }

        public static DicomDataset Decode(byte[] data, bool explicitVR)
        {
            var dataset = new DicomDataset();
            int pos = 0;
            Read(data, ref pos, data.Length, explicitVR, dataset, dataset.TextEncoding, false);
            return dataset;
        }

        internal static byte[] Encode(IEnumerable<DicomItem> items, bool explicitVR, Encoding encoding)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
                Write(writer, items, explicitVR, encoding);
            return stream.ToArray();
        }

        private static void Write(BinaryWriter w, IEnumerable<DicomItem> items, bool explicitVR, Encoding encoding)
        {
            foreach (DicomItem item in items)
            {
                var sequence = item as DicomSequence;
                if (sequence != null)
                {
                    Header(w, item.Tag, DicomVR.SQ, Undefined, explicitVR);
                    foreach (DicomDataset dataset in sequence.Items)
                    {
                        Header(w, DicomTag.Item, null, Undefined, false);
                        Write(w, dataset, explicitVR, encoding);
                        Header(w, DicomTag.ItemDelimitationItem, null, 0, false);
                    }
                    Header(w, DicomTag.SequenceDelimitationItem, null, 0, false);
                    continue;
                }
                var element = (DicomElement)item;
                DicomVR vr = element.ValueRepresentation;
                byte[] value = element.Bytes ?? encoding.GetBytes(element.Text);
                if (element.Fragments)
                {
                    Header(w, item.Tag, vr, Undefined, explicitVR);
                    w.Write(value);
                    Header(w, DicomTag.SequenceDelimitationItem, null, 0, false);
                    continue;
                }
                if (value.Length % 2 == 1)
                {
                    Array.Resize(ref value, value.Length + 1);
                    value[value.Length - 1] = (byte)(vr.IsString && vr != DicomVR.UI ? ' ' : 0);
                }
                Header(w, item.Tag, vr, (uint)value.Length, explicitVR);
                w.Write(value);
            }
        }

        private static void Header(BinaryWriter w, DicomTag tag, DicomVR vr, uint length, bool explicitVR)
        {
            w.Write(tag.Group);
            w.Write(tag.Element);
            if (explicitVR && vr != null)
            {
                w.Write(Encoding.ASCII.GetBytes(vr.Code));
                if (!vr.Is32BitLength)
                {
                    w.Write((ushort)length);
                    return;
                }
                w.Write((ushort)0);
            }
            w.Write(length);
        }

        /// <summary>Reads elements into dataset up to end, or to an item delimiter (consumed), or, with metaOnly, to the
        /// first element outside group 0002 (not consumed). Strings are decoded with the Specific Character Set in force.</summary>
        internal static void Read(byte[] d, ref int pos, int end, bool explicitVR, DicomDataset dataset, Encoding encoding, bool metaOnly)
        {
            while (pos + 8 <= end)
            {
                var tag = new DicomTag(BitConverter.ToUInt16(d, pos), BitConverter.ToUInt16(d, pos + 2));
                if (metaOnly && tag.Group != 2) return;
                if (tag.Group == 0xFFFE)
                {
                    pos += 8;
                    return;
                }
                DicomVR vr;
                uint length;
                if (explicitVR)
                {
                    vr = DicomVR.Parse(Encoding.ASCII.GetString(d, pos + 4, 2));
                    length = vr.Is32BitLength ? BitConverter.ToUInt32(d, pos + 8) : BitConverter.ToUInt16(d, pos + 6);
                    pos += vr.Is32BitLength ? 12 : 8;
                }
                else
                {
                    vr = DicomDictionary.Default.GetVR(tag);
                    length = BitConverter.ToUInt32(d, pos + 4);
                    pos += 8;
                }

                if (vr == DicomVR.SQ || (length == Undefined && vr == DicomVR.UN))
                {
                    dataset.AddRaw(ReadSequence(d, ref pos, tag, length, explicitVR && vr == DicomVR.SQ, encoding));
                    continue;
                }
                if (length == Undefined)
                {
                    int start = pos;
                    while (BitConverter.ToUInt32(d, pos) != 0xE0DDFFFE) pos += 8 + (int)BitConverter.ToUInt32(d, pos + 4);
                    var bytes = new byte[pos - start];
                    System.Buffer.BlockCopy(d, start, bytes, 0, bytes.Length);
                    pos += 8;
                    // Encapsulated pixel data is kept as one raw byte run, item tags included, and
                    // written back unchanged; fo-dicom splits it into a fragment sequence with an
                    // offset table and separate fragments.
                    dataset.AddRaw(new DicomElement(tag, vr, null, bytes) { Fragments = true });
                    continue;
                }
                if (pos + length > d.Length) throw new DicomDataException("Element " + tag + " runs past the end of the data");
                var value = new byte[length];
                System.Buffer.BlockCopy(d, pos, value, 0, (int)length);
                pos += (int)length;
                if (!vr.IsString)
                {
                    dataset.AddRaw(new DicomElement(tag, vr, null, value));
                    continue;
                }
                string text = encoding.GetString(value);
                dataset.AddRaw(new DicomElement(tag, vr, text, null));
                if (tag == DicomTag.SpecificCharacterSet) encoding = DicomEncoding.GetEncoding(text);
            }
        }

        private static DicomSequence ReadSequence(byte[] d, ref int pos, DicomTag tag, uint length, bool explicitVR, Encoding encoding)
        {
            var sequence = new DicomSequence(tag);
            int end = length == Undefined ? d.Length : pos + (int)length;
            while (pos + 8 <= end)
            {
                uint itemTag = BitConverter.ToUInt32(d, pos), itemLength = BitConverter.ToUInt32(d, pos + 4);
                pos += 8;
                if (itemTag == 0xE0DDFFFE) break;
                var item = new DicomDataset();
                Read(d, ref pos, itemLength == Undefined ? d.Length : pos + (int)itemLength, explicitVR, item, encoding, false);
                sequence.Items.Add(item);
            }
            return sequence;
        }
    }
}
