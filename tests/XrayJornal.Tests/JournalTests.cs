/*
 * Drives the X-ray journal window end to end against a local DICOM archive. ArchiveFixture builds
 * five DICOM files with dump2dcm in a fresh temp folder and starts an ArchiveServer on them once
 * for all JournalTests. Each test points Settings at that server, creates frmMain on an STA thread
 * through OnUi, and reaches the window's private controls and handlers by reflection. Results are
 * checked outside the form: the shown PDF is saved and turned into text with pdftotext, and Names
 * picks out the patient column. Tests that change the report template restore it in finally, since
 * later tests read the same file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraReports.UserDesigner;
using DicomArchive;
using PdfiumViewer;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace XrayJornal.Tests
{
    // The archive stand-in serving DICOM files made here with dcmtk's dump2dcm: four images in March 2024, one in 2023.
    public class ArchiveFixture : IDisposable
    {
        /// <summary>
        /// Unique per fixture instance (32 hex digits from the Guid), so runs never share files;
        /// Dispose removes it along with the saved and printed files later tests write into it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "xrayjournal-" + Guid.NewGuid().ToString("N"));
        public readonly ArchiveServer Server;

        public ArchiveFixture()
        {
            Directory.CreateDirectory(Folder);
            Make(1, "Smith^John", "P001", "M", "20240312", "101500", "CHEST", "120", "2500", "1", "1.25");
            Make(2, "Smith^John", "P001", "M", "20240312", "101800", "CHEST", "110", "2000", "2", "0.8");
            Make(3, "Adams^Mary", "P002", "F", "20240315", "083000", "HAND", "55", "800", "1", "0.05");
            Make(4, "Baker^Tom", "P003", "M", "20240320", "141000", "KNEE", "65", "1600", "1", "0.3");
            Make(5, "Old^Case", "P004", "F", "20231120", "090000", "SKULL", "70", "1200", "1", "0.4");
            // Port 0 is passed here, and the tests connect to Server.Port rather than to a fixed
            // number.
            Server = new ArchiveServer(0, "VARIOSTORAGE", Folder);
            Server.Start();
        }

        void Make(int n, string name, string id, string sex, string date, string time, string part, string kvp, string uas, string acq, string dose)
        {
            string dump = Path.Combine(Folder, n + ".dump");
            // Each line is a tag, a value representation and a value; only n, the patient fields
            // and the exposure fields vary, and every patient gets the same birth date.
            File.WriteAllText(dump, $"(0008,0016) UI =DigitalXRayImageStorageForPresentation\n(0008,0018) UI [1.2.826.0.1.3680043.2.1.{n}]\n" +
                $"(0008,0020) DA [{date}]\n(0008,0030) TM [{time}]\n(0010,0010) PN [{name}]\n(0010,0020) LO [{id}]\n(0010,0030) DA [19600101]\n" +
                $"(0010,0040) CS [{sex}]\n(0018,0015) CS [{part}]\n(0018,0060) DS [{kvp}]\n(0018,1153) IS [{uas}]\n(0018,115e) DS [{dose}]\n(0020,0012) IS [{acq}]\n");
            // Blocks until dump2dcm has written n.dcm into Folder, then deletes the dump so the
            // folder holds only the DICOM files.
            Process.Start(new ProcessStartInfo("dump2dcm", $"-q {dump} {n}.dcm") { WorkingDirectory = Folder, UseShellExecute = false }).WaitForExit();
            File.Delete(dump);
        }

        public void Dispose()
        {
            // Stops serving before the folder it serves from is deleted.
            Server.Stop();
            Directory.Delete(Folder, true);
        }
    }

    // The journal window's uses, each through frmMain as the program wires it up (query, save, print, report designer).
    public class JournalTests : IClassFixture<ArchiveFixture>
    {
        readonly ArchiveFixture archive;

        public JournalTests(ArchiveFixture archive)
        {
            // xUnit builds a new JournalTests for every test, so the static Settings are reset
            // each time; this keeps the port change in UnreachableArchiveShowsItsErrorAndNoRows
            // from reaching other tests.
            this.archive = archive;
            Settings.RemoteHost = "127.0.0.1";
            Settings.RemoteAET = "VARIOSTORAGE";
            Settings.RemotePort = archive.Server.Port;
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name gives a null FieldInfo and a
        /// NullReferenceException.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// With no extra arguments the handler is called as an event handler with (form,
        /// EventArgs.Empty); frmMain_KeyDown passes its own sender and KeyEventArgs.
        /// </summary>
        static void Call(frmMain form, string method, params object[] args) =>
            typeof(frmMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args.Length > 0 ? args : new object[] { form, EventArgs.Empty });

        // Sets the query editors and clicks Query; returns the status text.
        static string Query(frmMain form, string name, int sort, string id = "", DateTime? since = null)
        {
            var from = (DateTimePicker)Field(form, "dtFrom");
            var to = (DateTimePicker)Field(form, "dtTo");
            // The range defaults to all of March 2024, which holds the four 2024 images; since
            // moves only the start, so 2023-01-01 brings in the 2023 case too.
            from.Value = since ?? new DateTime(2024, 3, 1);
            to.Value = new DateTime(2024, 3, 31);
            from.Checked = to.Checked = true;
            ((Control)Field(form, "txtPatientName")).Text = name;
            ((Control)Field(form, "txtPatientID")).Text = id;
            ((DevExpress.XtraEditors.ImageComboBoxEdit)Field(form, "cmbSortOrder")).SelectedIndex = sort;
            Call(form, "btnQuery_Click");
            // The tests check only the end of this caption, the number of rows found.
            return ((DevExpress.XtraBars.BarStaticItem)Field(form, "bStatus")).Caption;
        }

        static PdfDocument Shown(frmMain form) => ((PdfViewer)Field(form, "_viewer")).Document;

        static string Output(string program, string arguments)
        {
            var p = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>
        /// -layout keeps columns apart with runs of spaces, which Names relies on; "-" sends the
        /// text to standard output.
        /// </summary>
        static string PdfText(string file) => Output("pdftotext", $"-layout \"{file}\" -");

        static string PdfText(PdfDocument doc)
        {
            // pdftotext reads files, so the document goes to a temp file that is deleted even if
            // the tool fails.
            string file = Path.GetTempFileName();
            doc.Save(file);
            try { return PdfText(file); } finally { File.Delete(file); }
        }

        /// <summary>
        /// Keeps lines that start with one of the fixture's patient names and cuts each at its
        /// first double space, leaving the name cell: "Adams Mary    ..." gives "Adams Mary".
        /// Header lines such as "Patient name" never match.
        /// </summary>
        static string[] Names(string text) => text.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Smith John") || l.StartsWith("Adams") || l.StartsWith("Baker") || l.StartsWith("Old"))
            .Select(l => l.Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries)[0]).ToArray();

        // Runs a UI step on its own STA thread; whileModal runs from a timer while the step shows a modal window.
        static void OnUi(Action step, Func<Form, bool> whileModal = null)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                // Made on the UI thread, so it ticks only while that thread pumps messages, that
                // is while step sits in a modal loop.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // Every open window except frmMain goes to whileModal, and returning true
                    // stops the timer. If whileModal throws, its error is kept and the window is
                    // closed, so the modal loop ends and step can return.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmMain)).ToList())
                        try { if (whileModal(f)) timer.Stop(); } catch (Exception ex) { error = ex; timer.Stop(); f.Close(); }
                };
                if (whileModal != null) timer.Start();
                // error ?? ex keeps a whileModal failure over any exception that closing the
                // window then causes in step.
                try { step(); } catch (Exception ex) { error = error ?? ex; }
                timer.Dispose();
            });
            // WinForms and the DevExpress controls need an STA thread; IsBackground keeps a hung
            // thread from holding the test process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Two minutes; a window nobody closes leaves step blocked, and the test fails here.
            if (!thread.Join(120000)) throw new TimeoutException("a window stayed open");
            if (error != null) throw new Exception("UI step failed", error);
        }

        [Fact]
        public void QueryShowsJournalOfMatchingImagesSortedAsChosen()
        {
            OnUi(() =>
            {
                var form = new frmMain();
                // Sort 0 orders by name: Adams, Baker, then both Smith John images.
                Assert.EndsWith("4", Query(form, "", 0));
                Assert.Equal(new[] { "Adams Mary", "Baker Tom", "Smith John", "Smith John" }, Names(PdfText(Shown(form))));

                // Sort 1 with the wider range gives study-date order: the 2023 case, the two 12
                // March images, then 15 and 20 March.
                Assert.EndsWith("5", Query(form, "", 1, since: new DateTime(2023, 1, 1)));
                Assert.Equal(new[] { "Old Case", "Smith John", "Smith John", "Adams Mary", "Baker Tom" }, Names(PdfText(Shown(form))));

                // Patient ID P001 matches both images of Smith John.
                Assert.EndsWith("2", Query(form, "", 0, "P001"));
                Assert.Equal(new[] { "Smith John", "Smith John" }, Names(PdfText(Shown(form))));

                // ? and * act as wildcards, so Sm?th* matches Smith^John.
                Assert.EndsWith("2", Query(form, "Sm?th*", 0));
                string text = PdfText(Shown(form));
                Assert.Equal(2, Names(text).Length);
                Assert.Contains("CHEST", text);

                // With no match the report is still shown, with its header and no rows.
                Assert.EndsWith("0", Query(form, "Nobody*", 0));
                text = PdfText(Shown(form));
                Assert.Contains("Patient name", text);
                Assert.Empty(Names(text));
            });
            // Queries the archive through DicomUtils directly, outside any window, with only a
            // name pattern; Old^Case has just instance 5.
            var uids = DicomUtils.Dicom2Model(DicomUtils.GetData(null, null, "Old*", null, null, 0)).Select(m => m.InstanceUID);
            Assert.Equal(new[] { "1.2.826.0.1.3680043.2.1.5" }, uids);
        }

        [Fact]
        public void UnreachableArchiveShowsItsErrorAndNoRows()
        {
            // Binding port 0 gets a free port, and stopping the listener leaves nothing listening
            // there, so the query cannot connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Settings.RemotePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string shown = null;
            OnUi(() =>
            {
                var form = new frmMain();
                Assert.EndsWith("0", Query(form, "", 0));
                Assert.Empty(Names(PdfText(Shown(form))));
            }, box =>
            {
                // Keeps the error box's text, then closes the box so the query can finish.
                shown = (string)Field(box, "msgbox_text");
                box.Close();
                return true;
            });
            Assert.False(string.IsNullOrEmpty(shown));
        }

        [Fact]
        public void SaveWritesTheShownReportToTheChosenFile()
        {
            string file = Path.Combine(archive.Folder, "saved.pdf");
            OnUi(() =>
            {
                var form = new frmMain();
                Query(form, "Baker*", 0);
                Call(form, "btnSave_Click");
            }, dialog =>
            {
                // The file-name box is found by its .pdf suggestion and given a full path inside
                // the fixture folder.
                dialog.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".pdf")).Text = file;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                return true;
            });
            // Baker* matches one patient, so the saved file holds one row.
            Assert.Equal(new[] { "Baker Tom" }, Names(PdfText(file)));
        }

        // Print sends the shown report to the default printer: here cups-pdf (.ci/run), which writes each job as a PDF under ~/PDF.
        // The viewer prints pictures of the pages, so the printed file is checked by its pages and the dark rows on the first.
        [Fact]
        public void PrintSendsTheShownReportToThePrinter()
        {
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Set one second back so that a job file stamped within the same second still counts
            // as newer.
            DateTime sent = DateTime.UtcNow.AddSeconds(-1);
            int reportPages = 0;
            OnUi(() =>
            {
                var form = new frmMain();
                Query(form, "", 0);
                // pdftotext ends every page with a form feed, so this counts pages.
                reportPages = PdfText(Shown(form)).Count(c => c == '\f');
                Call(form, "btnPrint_Click");
            });
            string printed = null;
            // Up to 120 polls half a second apart, a minute in all; a file is looked for only once
            // lpstat -o lists no pending jobs.
            for (int i = 0; i < 120 && printed == null; i++)
            {
                Thread.Sleep(500);
                if (Output("lpstat", "-o") == "" && Directory.Exists(output))
                    printed = Directory.GetFiles(output, "*.pdf").FirstOrDefault(f => File.GetLastWriteTimeUtc(f) > sent);
            }
            Assert.NotNull(printed);
            // pdfinfo prints "Pages:" and the count; Substring(6) drops the six-character label.
            Assert.Equal(reportPages.ToString(), Output("pdfinfo", $"\"{printed}\"").Split('\n').Single(l => l.StartsWith("Pages:")).Substring(6).Trim());

            string page = Path.Combine(archive.Folder, "printed");
            // Renders only page 1 at 50 dpi; -singlefile writes page.png with no page-number
            // suffix.
            Output("pdftoppm", $"-r 50 -f 1 -l 1 -singlefile -png \"{printed}\" \"{page}\"");
            int dark = 0;
            using (var sheet = new Bitmap(page + ".png"))
                for (int y = 0; y < sheet.Height; y++)
                    for (int x = 0; x < sheet.Width; x++)
                        if (sheet.GetPixel(x, y).R < 128) dark++;
            Assert.True(dark > 100, "first page printed blank");
        }

        [Fact]
        public void CtrlAltQOpensDesignerAndSavedChangeIsUsedByNextQuery()
        {
            // The template the designer edits and the report uses, next to the test binaries; its
            // text is kept so finally can put it back.
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "xrayjournal.rpx");
            string original = File.ReadAllText(template);
            try
            {
                string text = null;
                OnUi(() =>
                {
                    var form = new frmMain();
                    // Ctrl+Alt+Q opens the designer as a modal window, so the whileModal step
                    // below edits, saves and closes it while this call waits.
                    Call(form, "frmMain_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.Alt | Keys.Q));
                    Query(form, "", 0);
                    text = PdfText(Shown(form));
                }, designer =>
                {
                    var grid = ((XRDesignFormEx)designer).DesignPanel.Controls.OfType<DataGridView>().Single();
                    // Row 0, column 1 holds the caption the report showed as "Patient name" in the
                    // query test.
                    grid.Rows[0].Cells[1].Value = "Name of patient";
                    designer.Controls.OfType<ToolStrip>().Single().Items["Save"].PerformClick();
                    designer.Close();
                    return true;
                });
                Assert.Contains("Name of patient", text);
                Assert.Contains("Adams Mary", text);
            }
            finally
            {
                // Restored even when the test fails, so later tests get the original captions.
                File.WriteAllText(template, original);
            }
        }

        // Closing the designer with unsaved changes asks first: Cancel keeps it open, Yes saves to the template and closes.
        [Fact]
        public void ClosingChangedDesignerAsksAndYesSavesTheTemplate()
        {
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "xrayjournal.rpx");
            string original = File.ReadAllText(template);
            int step = 0;
            bool openAfterCancel = false;
            try
            {
                OnUi(() => CustomReportDesigner.OpenDesigner(template), f =>
                {
                    var designer = (XRDesignFormEx)f;
                    // The prompt runs its own modal loop inside Close, so a second timer answers it.
                    var answer = new Timer { Interval = 200 };
                    answer.Tick += (s, e) =>
                    {
                        // The prompt is found by its form type name; Cancel is clicked while step
                        // is 1, Yes after.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(b => b.GetType().Name == "MessageBoxForm").ToList())
                            box.Controls.OfType<Button>().First(b => b.Text == (step == 1 ? "Cancel" : "Yes")).PerformClick();
                    };
                    answer.Start();
                    step = 1;
                    // Changing row 9's caption marks the design as changed, so Close asks before
                    // closing.
                    designer.DesignPanel.Controls.OfType<DataGridView>().Single().Rows[9].Cells[1].Value = "Dose (Gy*cm2)";
                    designer.Close();
                    // Still visible after the first Close means Cancel kept the designer open.
                    openAfterCancel = designer.Visible;
                    step = 2;
                    designer.Close();
                    // Disposed on this thread, which created it.
                    answer.Dispose();
                    return true;
                });
                Assert.True(openAfterCancel);
                // Yes wrote the new caption into the template file itself.
                Assert.Contains("Dose (Gy*cm2)", File.ReadAllText(template));
            }
            finally
            {
                File.WriteAllText(template, original);
            }
        }
    }
}
