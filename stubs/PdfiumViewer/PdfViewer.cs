// Stand-in for PdfiumViewer's PdfViewer control: shows the document's pages (rendered by PdfDocument) one below the
// other in a scrolling renderer, each scaled to the renderer's width.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public enum PdfViewerZoomMode { FitWidth }

    public class PdfRenderer : ScrollableControl
    {
        PdfDocument document;

        public PdfRenderer()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = Color.Gray;
        }

        /// <summary>
        /// Never read: pages always fit the width, while PdfiumViewer scales them by this mode.
        /// </summary>
        public PdfViewerZoomMode ZoomMode { get; set; }

        internal PdfDocument Document { get => document; set { document = value; LayoutPages(); } }

        float Scale(Bitmap page) => Math.Max(0.01f, (float)(ClientSize.Width - 8) / page.Width);

        void LayoutPages()
        {
            int height = 4;
            if (document != null)
                foreach (var p in document.Pages) height += (int)(p.Height * Scale(p)) + 4;
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutPages(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (document == null) return;
            float y = 4 + AutoScrollPosition.Y;
            foreach (var p in document.Pages)
            {
                float s = Scale(p);
                e.Graphics.DrawImage(p, 4, y, p.Width * s, p.Height * s);
                y += p.Height * s + 4;
            }
        }
    }

    public class PdfViewer : UserControl
    {
        public PdfViewer()
        {
            Renderer.Dock = DockStyle.Fill;
            Controls.Add(Renderer);
        }

        public PdfRenderer Renderer { get; } = new PdfRenderer();

        /// <summary>
        /// This stub has no toolbar, so this setting has no effect; PdfiumViewer shows or hides its
        /// toolbar with it.
        /// </summary>
        public bool ShowToolbar { get; set; }

        public PdfPrintMode DefaultPrintMode { get; set; }

        public PdfDocument Document { get => Renderer.Document; set => Renderer.Document = value; }
    }
}
