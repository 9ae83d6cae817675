/*
 * Entry point: it reads the settings first, then runs the main form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace XrayJornal
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Settings.ReadSettings();
            Application.Run(new frmMain());
        }
    }
}
