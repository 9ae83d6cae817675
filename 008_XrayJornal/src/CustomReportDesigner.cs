/*
 * Opens a DevExpress report designer on a layout file and gives it sample XrayJournalModel rows as
 * data, so fields can be placed and previewed. OpenDesigner builds the designer form and registers
 * SaveCommandHandler on its panel. It then loads the layout if the file exists and shows the form
 * modally. The handler takes over the save, save-as and closing commands: Save writes the layout
 * back to the same template path, and Save As writes to a path the user picks. The handler and the
 * designer share the panel's ReportState, which Save sets to Saved.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace XrayJornal
{
    class CustomReportDesigner
    {
        private static XRDesignFormEx des = new XRDesignFormEx();
        /// <summary>
        /// Registered on the design panel. It claims only SaveFile, SaveFileAs and Closing, and
        /// leaves every other command to the designer.
        /// </summary>
        private class SaveCommandHandler : ICommandHandler
        {
            private XRDesignPanel panel;
            private string templateFile;

            public SaveCommandHandler(XRDesignPanel panel, string templateFile)
            {
                this.panel = panel;
                this.templateFile = templateFile;
            }

            /// <summary>
            /// For the three claimed commands, handled is set to true at the end, so the panel
            /// treats the command as done by this handler.
            /// </summary>
            public virtual void HandleCommand(ReportCommand command, object[] args, ref bool handled)
            {
                if (!CanHandleCommand(command))
                    return;

                if (command == ReportCommand.SaveFileAs)
                    SaveAs(panel.Report);
                else if (command == ReportCommand.SaveFile)
                    Save();
                else if (command == ReportCommand.Closing)
                {
                    // On closing, the user is asked only when the report is Changed. Cancel sets
                    // FormClosingEventArgs.Cancel on args[1], which keeps the form open. Yes saves
                    // to the template, and No lets the form close without writing anything.
                    if (panel.ReportState == ReportState.Changed && panel.ReportState != ReportState.Saved)
                    {
                        DialogResult result = MessageBox.Show("Report has been modified. Would you like to save the changes?", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                            (args[1] as System.Windows.Forms.FormClosingEventArgs).Cancel = true;
                        else if (result == DialogResult.Yes)
                            Save();
                    }
                }

                handled = true;
            }
            public virtual bool CanHandleCommand(ReportCommand command)
            {
                return command == ReportCommand.SaveFile ||
                       command == ReportCommand.SaveFileAs ||
                       command == ReportCommand.Closing;
            }
            /// <summary>
            /// If the dialog is dismissed, FileName stays empty and nothing is written. Neither
            /// templateFile nor ReportState is changed here, so a later Save still targets the
            /// template and the closing prompt can still appear.
            /// </summary>
            void SaveAs(XtraReport report)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.ShowDialog();
                    if (!string.IsNullOrEmpty(dialog.FileName))
                        report.SaveLayout(dialog.FileName);
                }
            }
            /// <summary>
            /// Writing is skipped when the report is already Saved. Marking it Saved afterwards
            /// stops the closing prompt until the report is edited again.
            /// </summary>
            void Save()
            {
                if (panel.ReportState != ReportState.Saved)
                {
                    StoreReport(panel.Report);
                    panel.ReportState = ReportState.Saved;
                }
            }

            void StoreReport(XtraReport report)
            {
                report.SaveLayout(templateFile);
            }
        }

        /// <summary>
        /// Returns only after the user closes the designer, and the form is disposed by the using
        /// block. The wait cursor covers building and loading the report and is reset just before
        /// the modal dialog appears.
        /// </summary>
        public static void OpenDesigner(string templateFile)
        {
            Cursor.Current = Cursors.WaitCursor;
            using (XRDesignFormEx des = new XRDesignFormEx())
            {
                DevExpress.XtraReports.UserDesigner.XRDesignPanel panel = des.DesignPanel;

                panel.AddCommandHandler(new SaveCommandHandler(panel, templateFile));

                XtraReport report = new XtraReport();

                // With no template file, an empty report is edited, and the first Save creates the
                // file at templateFile.
                if (File.Exists(templateFile))
                {
                    report.LoadLayout(templateFile);
                }

                // Set after LoadLayout, so this name replaces any name stored in the loaded
                // layout.
                report.Name = "XrayJournal";
                report.DisplayName = report.Name;
                // Three hard-coded rows give the designer fields and values to preview. Their
                // values vary in format, such as KVP with and without a unit and two date styles.
                report.DataSource = new List<XrayJournalModel> {
                    new XrayJournalModel
                    {
                        AcqNumber = "#1",
                        BodyPart = "BODY PART",
                        Dose = 1.023f,
                        InstanceUID = "1.0.8.7.6.5.4.3",
                        KVP = "1 kVp",
                        MAS = "1 mAs",
                        PatientDOB = "1900.01.01",
                        PatientID = "1234567890",
                        PatientName = "John Doe Smith",
                        PatientSex = "O",
                        StudyDateTime = "1900.01.01 - 00:00",

                    },
                    new XrayJournalModel
                    {
                        AcqNumber = "#1",
                        BodyPart = "BODY PART",
                        Dose = 2.456f,
                        InstanceUID = "1.0.8.7.6.5.4.3",
                        KVP = "2",
                        MAS = "2",
                        PatientDOB = "19110101",
                        PatientID = "1234567890",
                        PatientName = "Ceasar August",
                        PatientSex = "M",
                        StudyDateTime = "1900.01.01 - 00:00",

                    },
                    new XrayJournalModel
                    {
                        AcqNumber = "#2",
                        BodyPart = "BODY PART",
                        Dose = 4.023f,
                        InstanceUID = "1.0.8.7.6.5.4.3",
                        KVP = "2 kVp",
                        MAS = "4 mAs",
                        PatientDOB = "1900.01.01",
                        PatientID = "1234567890",
                        PatientName = "John Doe Smith",
                        PatientSex = "O",
                        StudyDateTime = "1900.01.01 - 00:00",

                    }
                };
                // The report is opened only after its layout, name and data source are set.
                panel.OpenReport(report);

                Cursor.Current = Cursors.Default;

                des.WindowState = FormWindowState.Maximized;
                des.ShowDialog();
            }
        }
    }
}
