/*
 * Starts the WinForms app on an STA thread and runs the main window, built with new domain and
 * data-source layers that supply communication and firmware objects.
 */
using System;
using System.Windows.Forms;
using UpgradeUtility.Domain;
using UpgradeUtility.DataSource;

namespace UpgradeUtility
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow(new DomainLayer(), new DataSourceLayer()));
        }
    }
}
