/*
 * Drives a report viewer form: the query fields are passed to DicomUtils, the returned rows are
 * ordered locally, and ReportCreator renders them into an in-memory stream that is shown as a PDF
 * in the embedded viewer. Print and save then work on the loaded document. The four connection
 * fields are copied into Settings on every edit, and Settings are saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfiumViewer;

namespace XrayJornal {
    public partial class frmMain : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// Created once in Init; each query replaces only its Document, which print and save then
        /// use.
        /// </summary>
        private PdfViewer _viewer;

        public frmMain() {
            InitializeComponent();
            // Must follow InitializeComponent because Init reads and wires the designer-created
            // controls.
            Init();
        }

        void Init() {
            this.Text += " " + Application.ProductVersion;
            bStatus.Caption = "";
            txtRemoteAET.Text = Settings.RemoteAET;
            txtRemotePort.Text = Settings.RemotePort.ToString();
            txtRemoteHost.Text = Settings.RemoteHost;
            txtLocalAET.Text = Settings.LocalAET;
            // Path.Combine keeps Settings.ReportFileFolder unchanged if it is already rooted; a
            // relative folder is resolved under the application directory.
            Settings.ReportFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,Settings.ReportFileFolder);
            if (!Directory.Exists(Settings.ReportFileFolder)) {
                Directory.CreateDirectory(Settings.ReportFileFolder);
            }
            Settings.ReportFile = Path.Combine(Settings.ReportFileFolder, "xrayjournal.rpx");
            // Must run after ReportFile is assigned, because SetLocale rewrites that path.
            SetLocale();


            _viewer = new PdfViewer();
            _viewer.Renderer.ZoomMode = PdfViewerZoomMode.FitWidth;
            _viewer.ShowToolbar = false;

            _viewer.Dock = DockStyle.Fill;
            _viewer.DefaultPrintMode = PdfPrintMode.ShrinkToMargin;

            pnlReportContainer.Controls.Add(_viewer);
            // The edit handlers are attached only after the text boxes have been filled from
            // Settings, so that initial fill does not write back into Settings.
            FormClosing += FrmMain_FormClosing;
            txtRemoteHost.EditValueChanged += connectionEditor_EditValueChanged;
            txtLocalAET.EditValueChanged += connectionEditor_EditValueChanged;
            txtRemotePort.EditValueChanged += connectionEditor_EditValueChanged;
            txtRemoteAET.EditValueChanged += connectionEditor_EditValueChanged;

        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e) {
            Settings.SaveSettings();
        }

        private void btnQuery_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            SetStatus(Strings.QueryingXRayJournalService);
            // The sort index goes to GetData and is also used below to order the rows locally.
            IEnumerable<XrayJournalModel> queriedData = DicomUtils.Dicom2Model(DicomUtils.GetData((DateTime?)dtFrom.EditValue, (DateTime?)dtTo.EditValue, txtPatientName.Text, txtPatientID.Text, null, cmbSortOrder.SelectedIndex));
            switch (cmbSortOrder.SelectedIndex) {
                case 0:
                    queriedData = queriedData.OrderBy(x => x.PatientName);
                    break;
                case 1:
                    // The " - " separator is replaced with a space so TryParse can read the value,
                    // e.g. "01.02.2020 - 14:30" becomes "01.02.2020 14:30". Values that fail to
                    // parse become MinValue and sort first.
                    queriedData = queriedData.OrderBy(x => DateTime.TryParse(x.StudyDateTime.Replace(" - ", " "), out DateTime studyDateTime) ? studyDateTime : DateTime.MinValue);
                    break;
                default:
                    break;
            }
            SetStatus(Strings.ReceivedItems + queriedData.Count());
            var stream = new MemoryStream();
            ReportCreator.CreateReport(Settings.ReportFile, queriedData, stream);
           
            // An empty stream means no report was produced. In that case the viewer is cleared and
            // print and save are disabled.
            if (stream.Length > 0) {
                _viewer.Document = PdfDocument.Load(stream);
                btnPrint.Enabled = btnSave.Enabled = true;
            } else {
                _viewer.Document = null;
                btnPrint.Enabled = btnSave.Enabled = false;
                stream.Close();
            }
            Cursor.Current = Cursors.Default;
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e) {
            // This works from any focused control because the designer sets KeyPreview on the
            // form.
            if (e.Control && e.Alt && e.KeyCode == Keys.Q) {
                CustomReportDesigner.OpenDesigner(Settings.ReportFile);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            // Depends on a loaded Document; btnQuery_Click enables this button only when a report
            // stream was loaded.
            _viewer.Document.CreatePrintDocument().Print();
        }

        private void btnSave_Click(object sender, EventArgs e) {
            using (var sfd = new SaveFileDialog()) {
                sfd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                sfd.RestoreDirectory = true;
                // The yyyyMMddHHmmss stamp is 14 digits, so default file names sort
                // chronologically.
                sfd.FileName = "XRayJornal-" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                sfd.Filter = "PDF Files|*.pdf";
                sfd.DefaultExt = "pdf";
                sfd.CheckFileExists = false;
                if (sfd.ShowDialog() == DialogResult.OK) {
                    _viewer.Document.Save(sfd.FileName);
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e) {
            Close();
        }

        private void SetStatus(string statusText) {
            bStatus.Caption = statusText;
            // Refresh repaints the caption immediately, since the query runs synchronously on the
            // UI thread.
            bStatus.Refresh();
        }

        /// <summary>
        /// Every edit copies all four fields. The port changes only when the text parses;
        /// NumberStyles.Number accepts the group separators that the "n0" format shows, e.g.
        /// "11,112" in en-US gives 11112.
        /// </summary>
        private void connectionEditor_EditValueChanged(object sender, EventArgs e) {
            Settings.LocalAET = txtLocalAET.Text;
            Settings.RemoteHost = txtRemoteHost.Text;
            int port;
            if (int.TryParse(txtRemotePort.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out port)) {
                Settings.RemotePort = port;
            }
            Settings.RemoteAET = txtRemoteAET.Text;
        }

        void SetLocale() {
            // Matches any culture name starting with "de", such as "de-DE" or "de-AT", turning
            // "xrayjournal.rpx" into "xrayjournal_de.rpx".
            if (System.Globalization.CultureInfo.CurrentCulture.Name.StartsWith("de")) {
                Settings.ReportFile = Settings.ReportFile.Replace(".rpx", "_de.rpx");
            }
        }
    }
}
