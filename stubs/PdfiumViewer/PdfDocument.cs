// Stand-in for PdfiumViewer's PdfDocument: keeps the PDF's bytes, saves them, and renders its pages to bitmaps with
// poppler-utils' pdftoppm (the page renderer here) for the viewer and for printing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace PdfiumViewer
{
    public enum PdfPrintMode { ShrinkToMargin }

    public class PdfDocument
    {
        readonly byte[] data;
        List<Bitmap> pages;

        PdfDocument(byte[] data) { this.data = data; }

        public static PdfDocument Load(Stream stream)
        {
            var ms = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(ms);
            return new PdfDocument(ms.ToArray());
        }

        public void Save(string path) => File.WriteAllBytes(path, data);

        // Prints one page per sheet, each shrunk to the margins keeping its proportions (a blank sheet if there are none).
        public PrintDocument CreatePrintDocument()
        {
            var doc = new PrintDocument();
            int next = 0;
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                if (next >= Pages.Count) return;
                var page = Pages[next++];
                var m = e.MarginBounds;
                float scale = Math.Min((float)m.Width / page.Width, (float)m.Height / page.Height);
                e.Graphics.DrawImage(page, m.X, m.Y, page.Width * scale, page.Height * scale);
                e.HasMorePages = next < Pages.Count;
            };
            return doc;
        }

        internal List<Bitmap> Pages => pages ?? (pages = Render());

        List<Bitmap> Render()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdfview-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllBytes(Path.Combine(dir, "doc.pdf"), data);
                using (var p = Process.Start(new ProcessStartInfo("pdftoppm", "-r 100 -png doc.pdf page") { WorkingDirectory = dir, UseShellExecute = false }))
                    p.WaitForExit();
                // pdftoppm pads the page number to the width of the page count, so the names sort in page order.
                return Directory.GetFiles(dir, "page-*.png").OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => { using (var b = new Bitmap(f)) return new Bitmap(b); }).ToList();
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
