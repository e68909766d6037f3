using System;
using System.Windows.Forms;
using JPEGmicro;
using VXNFramework.Logging;
namespace App.Collections
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Any exception that escapes the form's message loop is logged as fatal before its
            // message is shown.
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new JpegMForm());
            }
            catch (Exception ex)
            {
                VXNLog.Fatal(ex, "Le programme a planté");
                Application.Exit(); Application.ExitThread();
                MessageBox.Show(ex.Message);
            }
            
            
        }
    }
}
