/*
 * Entry point: enables visual styles, then opens the main form with the command-line arguments,
 * unless another process with the same name is already running.
 */
using System;
using System.Windows.Forms;

namespace FlickrDesktop
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] parameters)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!clsUtility.checkForPreviousInstance())
                Application.Run(new frmMain(parameters));
        }
    }
}
