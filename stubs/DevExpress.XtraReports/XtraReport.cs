// Stand-in for DevExpress XtraReports' XtraReport: a layout of columns (field, header, width, format) kept as a small
// XML file, and an export that writes the data source's rows under those columns into a plain PDF (Helvetica text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public object DataSource { get; set; }
        internal string Title { get; set; } = "";
        internal List<XRColumn> Columns { get; } = new List<XRColumn>();

        /// <summary>
        /// In this stub the layout file holds only a Report element with Name and Title attributes
        /// and Column children. DevExpress instead loads a full REPX layout of bands and controls.
        /// </summary>
        public void LoadLayout(string fileName)
        {
            var root = XDocument.Load(fileName).Root;
            Name = (string)root.Attribute("Name") ?? Name;
            Title = (string)root.Attribute("Title") ?? "";
            Columns.Clear();
            foreach (var c in root.Elements("Column"))
                Columns.Add(new XRColumn { Field = (string)c.Attribute("Field"), Header = (string)c.Attribute("Header"), Width = (int?)c.Attribute("Width") ?? 60, Format = (string)c.Attribute("Format") });
        }

        public void SaveLayout(string fileName)
        {
            new XDocument(new XElement("Report", new XAttribute("Name", Name ?? ""), new XAttribute("Title", Title ?? ""),
                Columns.Select(c => new XElement("Column", new XAttribute("Field", c.Field ?? ""), new XAttribute("Header", c.Header ?? ""),
                    new XAttribute("Width", c.Width), c.Format == null ? null : new XAttribute("Format", c.Format))))).Save(fileName);
        }

        // A4 landscape, 36pt margins, one line per row; a new page when the rows reach the bottom margin.
        public void ExportToPdf(Stream stream)
        {
            // Page size, margins, line height and fonts are fixed constants in this stub.
            // DevExpress takes these from the report's own page settings and controls.
            const float W = 842, H = 595, M = 36, Line = 14;
            var rows = (DataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            int perPage = (int)((H - 2 * M - 50) / Line);
            int pages = Math.Max(1, (rows.Count + perPage - 1) / perPage);
            var contents = new List<string>();
            for (int p = 0; p < pages; p++)
            {
                var sb = new StringBuilder();
                float y = H - M - 14;
                Text(sb, "F2", 14, M, y, Title);
                y -= 24;
                float x = M;
                foreach (var c in Columns) { Text(sb, "F2", 9, x, y, Fit(c.Header, c.Width, 9)); x += c.Width; }
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m {2} {1} l S\n", M, y - 4, x);
                foreach (var row in rows.Skip(p * perPage).Take(perPage))
                {
                    y -= Line; x = M;
                    foreach (var c in Columns) { Text(sb, "F1", 9, x, y, Fit(Value(row, c), c.Width, 9)); x += c.Width; }
                }
                Text(sb, "F1", 8, W - M - 60, M - 16, $"Page {p + 1} of {pages}");
                contents.Add(sb.ToString());
            }
            WritePdf(stream, contents, W, H);
        }

        static string Value(object row, XRColumn c)
        {
            var v = row.GetType().GetProperty(c.Field ?? "")?.GetValue(row, null);
            if (v is IFormattable f && !string.IsNullOrEmpty(c.Format)) return f.ToString(c.Format, CultureInfo.CurrentCulture);
            return v?.ToString() ?? "";
        }

        // Cuts text to the column width, taking an average Helvetica glyph as 0.55 of the font size.
        static string Fit(string s, int width, float size)
        {
            int max = Math.Max(1, (int)((width - 4) / (size * 0.55f)));
            return s == null || s.Length <= max ? s ?? "" : s.Substring(0, max);
        }

        static void Text(StringBuilder sb, string font, float size, float x, float y, string s)
        {
            var t = new StringBuilder();
            foreach (char ch in s)
            {
                // Control characters and characters above 255 become '?' in this stub, because
                // only the standard Helvetica fonts are named. DevExpress embeds fonts, so such
                // text survives its PDF export.
                if (ch == '(' || ch == ')' || ch == '\\') t.Append('\\').Append(ch);
                else if (ch < 32 || ch > 255) t.Append('?');
                else if (ch > 126) t.Append('\\').Append(Convert.ToString(ch, 8));
                else t.Append(ch);
            }
            sb.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1} Tf {2} {3} Td ({4}) Tj ET\n", font, size, x, y, t);
        }

        static void WritePdf(Stream stream, List<string> contents, float w, float h)
        {
            var objs = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", contents.Select((c, i) => (5 + 2 * i) + " 0 R")) + "] /Count " + contents.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < contents.Count; i++)
            {
                objs.Add(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>", w, h, 6 + 2 * i));
                objs.Add("<< /Length " + contents[i].Length + " >>\nstream\n" + contents[i] + "endstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            var bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    internal class XRColumn
    {
        public string Field { get; set; }
        public string Header { get; set; }
        public int Width { get; set; }
        public string Format { get; set; }
    }
}
