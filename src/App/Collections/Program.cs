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
                // An exception in one of the window's handlers is logged and the window goes on, as
                // Windows' own exception dialog lets it; Mono would otherwise close the program.
                Application.ThreadException += (sender, e) => VXNLog.Error(e.Exception);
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
