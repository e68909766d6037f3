// Stand-in for VXNFramework.Logging (the maker's own framework, which can't be had): appends
// exceptions to a log file in the program's temp folder and writes them to standard error.
using System;
using System.IO;
using VXNFramework.Utilities;

namespace VXNFramework.Logging
{
    public static class VXNLog
    {
        static readonly object sync = new object();

        /// <summary>Held for the caller; logging works the same either way.</summary>
        public static bool SilentMode { get; set; }

        /// <summary>Logs an exception that ends the program, with a message.</summary>
        public static void Fatal(Exception ex, string message)
        {
            Write("FATAL", message + ": " + ex);
        }

        /// <summary>Logs an exception.</summary>
        public static void Error(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        static void Write(string level, string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + text;
            lock (sync)
            {
                Console.Error.WriteLine(line);
                File.AppendAllText(Path.Combine(VXNPath.getApplicationTempPathWithCreateDir(), "error.log"), line + Environment.NewLine);
            }
        }
    }
}
