/*
 * Loads a DevExpress report layout from a template file, binds journal rows to it and exports a
 * PDF into the caller's stream. A missing template writes nothing.
 */
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraReports.UI;

namespace XrayJornal
{
    internal class ReportCreator
    {

        public static void CreateReport(string templateFile, IEnumerable<XrayJournalModel> data, Stream resultPdf)
        {
            if (File.Exists(templateFile))
            {
                var report = new XtraReport();
                report.LoadLayout(templateFile);
                report.DataSource = data;
                report.ExportToPdf(resultPdf);
            }
        }
    }
}
