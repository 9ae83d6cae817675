/*
 * Checks how frmMain shows and keeps the connection settings held in XrayJournalSettings.ini next
 * to the test binaries. Every test starts from the same four-line file, written by the constructor
 * and deleted by Dispose. Two tests run the program's own Main on a separate STA thread and reach
 * the window only through Invoke. The third builds frmMain on the test thread after
 * Settings.ReadSettings and checks what is written back when it closes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The window tests share the settings file, Settings' static fields and the display: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XrayJornal.Tests
{
    // Needs a display: DISPLAY=:99 with Xvfb running (.ci/run starts it).
    public class SettingsWindowTests : IDisposable
    {
        static readonly string IniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XrayJournalSettings.ini");

        public SettingsWindowTests()
        {
            // xUnit runs the constructor before each test, so every test first sees port 11112 and
            // these AE titles.
            File.WriteAllLines(IniFile, new[] { "LocalAET=JOURNAL1", "RemoteHost=127.0.0.1", "RemoteAET=ARCHIVE1", "RemotePort=11112" });
        }

        public void Dispose() => File.Delete(IniFile);

        /// <summary>
        /// Searches child controls at any depth; [0] throws when the name is absent.
        /// </summary>
        static Control Editor(Form form, string name) => form.Controls.Find(name, true)[0];

        // Runs the program's Main on its own thread and hands back its window once it is shown.
        static frmMain Start(out Thread program)
        {
            // Runs Main through the assembly's entry point, so start-up reads the settings just as
            // the program does.
            program = new Thread(() => typeof(frmMain).Assembly.EntryPoint.Invoke(null, null));
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            frmMain form = null;
            // Up to 300 checks 100 ms apart, 30 seconds in all, for the window to appear in
            // Application.OpenForms.
            for (int i = 0; i < 300 && form == null; i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
            }
            Assert.NotNull(form);
            return form;
        }

        static void Close(frmMain form, Thread program)
        {
            // Close has to run on the program's thread; the program thread must then end within 20
            // seconds.
            form.Invoke(new Action(form.Close));
            Assert.True(program.Join(20000));
        }

        [Fact]
        public void StartOpensTheWindowWithTheConnectionSettingsReadFromTheIniFile()
        {
            // Clears the statics so the shown values can only come from the ini file read at
            // start.
            Settings.LocalAET = Settings.RemoteHost = Settings.RemoteAET = null;
            Settings.RemotePort = 0;
            var form = Start(out var program);
            // Controls are read through Invoke because they belong to the program thread.
            var shown = (string[])form.Invoke(new Func<string[]>(() =>
                new[] { "txtRemoteHost", "txtRemotePort", "txtRemoteAET", "txtLocalAET" }.Select(n => Editor(form, n).Text).ToArray()));
            var printSave = (bool[])form.Invoke(new Func<bool[]>(() => new[] { Editor(form, "btnPrint").Enabled, Editor(form, "btnSave").Enabled }));
            Close(form, program);
            Assert.Equal(new[] { "127.0.0.1", "11112", "ARCHIVE1", "JOURNAL1" }, shown);
            // Print and Save start disabled while no report has been shown.
            Assert.Equal(new[] { false, false }, printSave);
        }

        [Fact]
        public void EditedConnectionSettingsAreSavedWhenTheWindowCloses()
        {
            var form = Start(out var program);
            form.Invoke(new Action(() =>
            {
                Editor(form, "txtRemoteHost").Text = "localhost";
                Editor(form, "txtRemotePort").Text = "104";
                Editor(form, "txtRemoteAET").Text = "ARCHIVE2";
                Editor(form, "txtLocalAET").Text = "JOURNAL2";
            }));
            Close(form, program);
            // The file is rewritten with exactly these four lines, in this order.
            Assert.Equal(new[] { "LocalAET=JOURNAL2", "RemoteHost=localhost", "RemoteAET=ARCHIVE2", "RemotePort=104" }, File.ReadAllLines(IniFile));
        }

        [Fact]
        public void PortTextWithGroupSeparatorsParsesAndPortTextThatDoesNotParseKeepsThePreviousPort()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // en-US makes the comma a group separator, so "4,242" parses as 4242.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Settings.ReadSettings();
                using (var form = new frmMain())
                {
                    form.Show();
                    Editor(form, "txtRemotePort").Text = "4,242";
                    // "42x" does not parse, so the port stays 4242, and that value is saved on
                    // Close.
                    Editor(form, "txtRemotePort").Text = "42x";
                    form.Close();
                }
                Assert.Contains("RemotePort=4242", File.ReadAllLines(IniFile));
            }
            finally
            {
                // Restores the culture, since later tests may run on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
