// Stand-in for fo-dicom's DicomDataset and its items: elements keep strings (string VRs) or little endian bytes
// (binary VRs); tags qualified by a private creator live in the block that creator reserves, (gggg,xxee) with the
// creator's name in (gggg,00xx) (DICOM PS3.5 7.8.1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Dicom
{
    public abstract class DicomItem
    {
        protected DicomItem(DicomTag tag)
        {
            Tag = tag;
        }

        public DicomTag Tag { get; }
        public abstract DicomVR ValueRepresentation { get; }

        internal abstract DicomItem WithTag(DicomTag tag);
    }

    public class DicomElement : DicomItem
    {
        private readonly DicomVR vr;

        internal DicomElement(DicomTag tag, DicomVR vr, string text, byte[] bytes) : base(tag)
        {
            this.vr = vr; Text = text; Bytes = bytes;
        }

        public override DicomVR ValueRepresentation { get { return vr; } }
        /// <summary>The value of a string VR, multiple values joined by backslashes.</summary>
        internal string Text { get; }
        /// <summary>The value of a binary VR, little endian.</summary>
        internal byte[] Bytes { get; }
        /// <summary>Encapsulated pixel data: Bytes hold its items as read, ended by a sequence delimiter when written.</summary>
        internal bool Fragments { get; set; }

        internal override DicomItem WithTag(DicomTag tag) { return new DicomElement(tag, vr, Text, Bytes) { Fragments = Fragments }; }

        /// <summary>The values as strings: text split at backslashes (LT, ST, UT and UR hold one value, backslashes
        /// included: PS3.5 6.2), trailing spaces and NULs removed; binary numbers formatted.</summary>
        internal string[] Strings(Encoding encoding)
        {
            if (Text != null || !IsNumber(vr))
            {
                string text = Text ?? encoding.GetString(Bytes);
                bool single = vr == DicomVR.LT || vr == DicomVR.ST || vr == DicomVR.UT || vr == DicomVR.UR;
                return text.Length == 0 ? new string[0] : (single ? new[] { text } : text.Split('\\')).Select(s => s.TrimEnd(' ', '\0')).ToArray();
            }
            return Enumerable.Range(0, Bytes.Length / vr.ValueSize).Select(i => Convert.ToString(Number(i), CultureInfo.InvariantCulture)).ToArray();
        }

        internal static bool IsNumber(DicomVR vr) { return !vr.IsString && vr != DicomVR.OB && vr != DicomVR.UN && vr != DicomVR.SQ; }

        internal object Number(int i)
        {
            int p = i * vr.ValueSize;
            switch (vr.Code)
            {
                case "US": case "OW": return BitConverter.ToUInt16(Bytes, p);
                case "SS": return BitConverter.ToInt16(Bytes, p);
                case "UL": case "OL": return BitConverter.ToUInt32(Bytes, p);
                case "SL": return BitConverter.ToInt32(Bytes, p);
                case "FL": case "OF": return BitConverter.ToSingle(Bytes, p);
                case "FD": case "OD": return BitConverter.ToDouble(Bytes, p);
                case "SV": return BitConverter.ToInt64(Bytes, p);
                case "UV": case "OV": return BitConverter.ToUInt64(Bytes, p);
                case "AT": return new DicomTag(BitConverter.ToUInt16(Bytes, p), BitConverter.ToUInt16(Bytes, p + 2));
                default: throw new DicomDataException("No numbers in VR " + vr);
            }
        }

        internal int Count(Encoding encoding)
        {
            return Text != null || !IsNumber(vr) ? Strings(encoding).Length : Bytes.Length / vr.ValueSize;
        }
    }

    /// <summary>
    /// The encoding argument is ignored in this stub, and the name is kept as text. fo-dicom
    /// instead encodes the value with the encoding it is given.
    /// </summary>
    public class DicomPersonName : DicomElement
    {
        /// <summary>The text is encoded on writing with the dataset's Specific Character Set, which should match encoding.</summary>
        public DicomPersonName(DicomTag tag, Encoding encoding, string value) : base(tag, DicomVR.PN, value ?? "", null) { }
    }

    public class DicomDate : DicomElement
    {
        public DicomDate(DicomTag tag, DateTime value) : base(tag, DicomVR.DA, value.ToString("yyyyMMdd", CultureInfo.InvariantCulture), null) { }
    }

    public class DicomSequence : DicomItem
    {
        public DicomSequence(DicomTag tag, params DicomDataset[] items) : base(tag)
        {
            Items = items.ToList();
        }

        public override DicomVR ValueRepresentation { get { return DicomVR.SQ; } }
        public IList<DicomDataset> Items { get; }

        internal override DicomItem WithTag(DicomTag tag) { return new DicomSequence(tag, Items.Select(i => i.Clone()).ToArray()); }
    }

    /// <summary>A date range query value (DA), written "min-max" with an open end left blank (both open: empty, matching any).</summary>
    public class DicomDateRange
    {
        public DateTime Minimum { get; set; } = DateTime.MinValue;
        public DateTime Maximum { get; set; } = DateTime.MaxValue;

        internal string Format()
        {
            if (Minimum == DateTime.MinValue && Maximum == DateTime.MaxValue) return "";
            return (Minimum == DateTime.MinValue ? "" : Minimum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + "-" +
                   (Maximum == DateTime.MaxValue ? "" : Maximum.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }
    }

    public class DicomDataset : IEnumerable<DicomItem>
    {
        private readonly SortedDictionary<uint, DicomItem> items = new SortedDictionary<uint, DicomItem>();

        /// <summary>
        /// Like fo-dicom, Add throws when the tag is already present, and AddOrUpdate replaces it;
        /// a private tag is first moved into its creator's block by Resolve.
        /// </summary>
        public DicomDataset Add(params DicomItem[] items) { foreach (var i in items) Put(i, false); return this; }
        public DicomDataset AddOrUpdate(params DicomItem[] items) { foreach (var i in items) Put(i, true); return this; }
        public DicomDataset Add<T>(DicomTag tag, params T[] values) { return Add(null, tag, values); }
        public DicomDataset Add<T>(DicomVR vr, DicomTag tag, params T[] values) { return Put(Create(vr, tag, values), false); }
        public DicomDataset AddOrUpdate<T>(DicomTag tag, params T[] values) { return AddOrUpdate(null, tag, values); }
        public DicomDataset AddOrUpdate<T>(DicomVR vr, DicomTag tag, params T[] values) { return Put(Create(vr, tag, values), true); }

        public bool Contains(DicomTag tag) { return Find(tag) != null; }

        /// <summary>Value n of the tag converted to T; throws when the tag is missing or has no value n (an empty
        /// element reads as "" at 0).</summary>
        public T Get<T>(DicomTag tag, int n)
        {
            DicomItem item = Find(tag);
            if (item == null) throw new DicomDataException("Tag " + tag + " not found in dataset");
            if (item is T) return (T)(object)item;
            var element = item as DicomElement;
            if (element == null) throw new DicomDataException("Tag " + tag + " holds no values");
            Type type = typeof(T);
            if (type == typeof(byte[])) return (T)(object)(element.Bytes ?? TextEncoding.GetBytes(element.Text));
            if (DicomElement.IsNumber(element.ValueRepresentation) && element.Text == null && type != typeof(string))
            {
                object number = element.Number(n);
                return number is T ? (T)number : (T)Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
            }
            string[] values = element.Strings(TextEncoding);
            string value = n == 0 && values.Length == 0 ? "" : values[n];
            if (type == typeof(string)) return (T)(object)value;
            if (type == typeof(DicomUID)) return (T)(object)DicomUID.Parse(value);
            // This fallback uses Convert.ChangeType, so Get<DateTime> on a DA value such as
            // "20240131" throws a FormatException here, whereas fo-dicom parses DICOM dates. An
            // array type such as Get<ushort[]> also throws here, while fo-dicom returns all the
            // values. Numeric elements fail the same way, since Number(n) gives a single value
            // that cannot be converted to an array.
            return (T)Convert.ChangeType(value.Trim(), Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        /// <summary>The first value, or defaultValue when the tag is missing or empty.</summary>
        public T GetSingleValueOrDefault<T>(DicomTag tag, T defaultValue)
        {
            var element = Find(tag) as DicomElement;
            return element == null || element.Count(TextEncoding) == 0 ? defaultValue : Get<T>(tag, 0);
        }

        public DicomDataset Clone()
        {
            var clone = new DicomDataset();
            foreach (var item in items) clone.items[item.Key] = item.Value.WithTag(item.Value.Tag);
            return clone;
        }

        public IEnumerator<DicomItem> GetEnumerator() { return items.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The encoding named by this dataset's Specific Character Set.</summary>
        internal Encoding TextEncoding
        {
            get
            {
                DicomItem cs;
                items.TryGetValue(DicomTag.SpecificCharacterSet.Key, out cs);
                return DicomEncoding.GetEncoding((cs as DicomElement)?.Text);
            }
        }

        /// <summary>Adds an item read from a stream under its tag as written.</summary>
        internal void AddRaw(DicomItem item) { items[item.Tag.Key] = item; }

        private DicomItem Find(DicomTag tag)
        {
            DicomItem item;
            DicomTag stored = Resolve(tag, false);
            return stored != null && items.TryGetValue(stored.Key, out item) ? item : null;
        }

        private DicomDataset Put(DicomItem item, bool update)
        {
            DicomTag stored = Resolve(item.Tag, true);
            if (!update && items.ContainsKey(stored.Key)) throw new ArgumentException("A DicomItem with tag " + item.Tag + " already exists in the dataset");
            items[stored.Key] = stored == item.Tag ? item : item.WithTag(stored);
            return this;
        }

        /// <summary>The tag as stored: a creator-qualified private tag moves into its creator's block, which is reserved
        /// (first free (gggg,0010-00FF)) when reserve is set, or else gives null when the creator has no block.</summary>
        private DicomTag Resolve(DicomTag tag, bool reserve)
        {
            if (tag.PrivateCreator == null || (tag.Group & 1) == 0) return tag;
            int free = 0;
            for (ushort slot = 0x10; slot <= 0xFF; slot++)
            {
                DicomItem creator;
                if (!items.TryGetValue(((uint)tag.Group << 16) | slot, out creator))
                {
                    if (free == 0) free = slot;
                    continue;
                }
                if (((creator as DicomElement)?.Strings(TextEncoding).FirstOrDefault() ?? "").Trim() == tag.PrivateCreator.Trim())
                    return new DicomTag(tag.Group, (ushort)((slot << 8) | (tag.Element & 0xFF)), tag.PrivateCreator);
            }
            if (!reserve) return null;
            if (free == 0) throw new DicomDataException("No free private block in group " + tag.Group.ToString("X4"));
            AddRaw(new DicomElement(new DicomTag(tag.Group, (ushort)free), DicomVR.LO, tag.PrivateCreator, null));
            return new DicomTag(tag.Group, (ushort)((free << 8) | (tag.Element & 0xFF)), tag.PrivateCreator);
        }

        /// <summary>An element of the given VR (the dictionary's when null) holding the values.</summary>
        private DicomItem Create<T>(DicomVR vr, DicomTag tag, T[] values)
        {
            vr = vr ?? DicomDictionary.Default.GetVR(tag);
            values = values ?? new T[0];
            if (vr == DicomVR.SQ) return new DicomSequence(tag, values.Cast<DicomDataset>().ToArray());
            if (vr.IsString) return new DicomElement(tag, vr, string.Join("\\", values.Select(v => Format(v))), null);
            if (typeof(T) == typeof(byte)) return new DicomElement(tag, vr, null, (byte[])(object)values);
            if (values.Length == 1 && values[0] is byte[]) return new DicomElement(tag, vr, null, (byte[])(object)values[0]);
            if (!DicomElement.IsNumber(vr)) return new DicomElement(tag, vr, null, TextEncoding.GetBytes(string.Join("\\", values.Select(v => Format(v)))));
            var bytes = new List<byte>();
            foreach (object v in values)
            {
                object n = v is string ? ((string)v).Trim() : v;
                switch (vr.Code)
                {
                    case "US": case "OW": bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(n, CultureInfo.InvariantCulture))); break;
                    case "SS": bytes.AddRange(BitConverter.GetBytes(Convert.ToInt16(n, CultureInfo.InvariantCulture))); break;
                    case "UL": case "OL": bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt32(n, CultureInfo.InvariantCulture))); break;
                    case "SL": bytes.AddRange(BitConverter.GetBytes(Convert.ToInt32(n, CultureInfo.InvariantCulture))); break;
                    case "FL": case "OF": bytes.AddRange(BitConverter.GetBytes(Convert.ToSingle(n, CultureInfo.InvariantCulture))); break;
                    case "FD": case "OD": bytes.AddRange(BitConverter.GetBytes(Convert.ToDouble(n, CultureInfo.InvariantCulture))); break;
                    case "SV": bytes.AddRange(BitConverter.GetBytes(Convert.ToInt64(n, CultureInfo.InvariantCulture))); break;
                    case "UV": case "OV": bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt64(n, CultureInfo.InvariantCulture))); break;
                    case "AT":
                        var t = (DicomTag)n;
                        bytes.AddRange(BitConverter.GetBytes(t.Group)); bytes.AddRange(BitConverter.GetBytes(t.Element)); break;
                }
            }
            return new DicomElement(tag, vr, null, bytes.ToArray());
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null: return "";
                case string s: return s;
                case DicomUID u: return u.UID;
                case DicomTransferSyntax ts: return ts.UID.UID;
                // fo-dicom formats a DateTime according to the tag's VR (time for TM, date and
                // time for DT). This stub writes the date alone for every VR, so the time is lost.
                case DateTime d: return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);      // dates (DA) only
                case DicomDateRange r: return r.Format();
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }
}
