// Stand-in for DevExpress XtraReports' end-user designer (XRDesignFormEx, XRDesignPanel, ICommandHandler): a form with
// a grid of the report's columns (field, header, width, format) and Save / Save As buttons; every command goes to the
// registered command handlers, and closing the form sends Closing with the FormClosingEventArgs as args[1].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportCommand { SaveFile, SaveFileAs, Closing }

    public enum ReportState { None, Opened, Changed, Saved }

    public interface ICommandHandler
    {
        void HandleCommand(ReportCommand command, object[] args, ref bool handled);
        bool CanHandleCommand(ReportCommand command);
    }

    /// <summary>
    /// In this stub the design panel is only a grid of column rows (field, header, width, format).
    /// The DevExpress panel, by contrast, is a visual design surface for the report's bands and
    /// controls.
    /// </summary>
    public class XRDesignPanel : Panel
    {
        readonly List<ICommandHandler> handlers = new List<ICommandHandler>();
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, Name = "grid", AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        bool loading;

        public XtraReport Report { get; private set; }
        public ReportState ReportState { get; set; }

        public XRDesignPanel()
        {
            foreach (var n in new[] { "Field", "Header", "Width", "Format" })
                grid.Columns.Add(n, n);
            grid.CellValueChanged += (s, e) => Edited();
            grid.UserDeletedRow += (s, e) => Edited();
            Controls.Add(grid);
        }

        public void AddCommandHandler(ICommandHandler handler) => handlers.Add(handler);

        public void OpenReport(XtraReport report)
        {
            Report = report;
            loading = true;
            grid.Rows.Clear();
            foreach (var c in report.Columns)
                grid.Rows.Add(c.Field, c.Header, c.Width, c.Format);
            loading = false;
            ReportState = ReportState.Opened;
        }

        // Any edit in the grid rewrites the report's columns from the rows that name a field.
        void Edited()
        {
            if (loading || Report == null) return;
            Report.Columns.Clear();
            foreach (DataGridViewRow r in grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && !string.IsNullOrEmpty(r.Cells[0].Value as string)))
            {
                int w;
                Report.Columns.Add(new XRColumn { Field = (string)r.Cells[0].Value, Header = r.Cells[1].Value as string,
                    Width = int.TryParse(Convert.ToString(r.Cells[2].Value), out w) ? w : 60, Format = r.Cells[3].Value as string });
            }
            ReportState = ReportState.Changed;
        }

        internal void ExecCommand(ReportCommand command, params object[] args)
        {
            bool handled = false;
            foreach (var h in handlers.Where(h => h.CanHandleCommand(command)))
            {
                h.HandleCommand(command, args, ref handled);
                if (handled) break;
            }
        }
    }

    public class XRDesignFormEx : Form
    {
        public XRDesignPanel DesignPanel { get; } = new XRDesignPanel { Dock = DockStyle.Fill };

        public XRDesignFormEx()
        {
            Text = "Report Designer";
            Size = new System.Drawing.Size(800, 500);
            var bar = new ToolStrip();
            bar.Items.Add(new ToolStripButton("Save", null, (s, e) => DesignPanel.ExecCommand(ReportCommand.SaveFile)) { Name = "Save" });
            bar.Items.Add(new ToolStripButton("Save As", null, (s, e) => DesignPanel.ExecCommand(ReportCommand.SaveFileAs)) { Name = "SaveAs" });
            Controls.Add(DesignPanel);
            Controls.Add(bar);
            FormClosing += (s, e) => DesignPanel.ExecCommand(ReportCommand.Closing, this, e);
        }
    }
}
