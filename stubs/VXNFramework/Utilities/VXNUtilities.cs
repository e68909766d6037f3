// Stand-in for VXNFramework.Utilities (the maker's own framework, which can't be had): temp folder,
// file deletion and thread count helpers.
using System;
using System.IO;
using System.Reflection;

namespace VXNFramework.Utilities
{
    public static class VXNPath
    {
        /// <summary>A folder for this program under the temp folder, created if missing.</summary>
        public static string getApplicationTempPathWithCreateDir()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string name = entry != null ? entry.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
        }
    }

    public static class VXNFileUtil
    {
        /// <summary>Deletes the file if it exists.</summary>
        public static void Delete(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    public static class VXNCPUUtil
    {
        /// <summary>The wanted thread count, at least 1 and at most the processor count.</summary>
        public static int GetParallelThreads(int wanted)
        {
            return Math.Max(1, Math.Min(wanted, Environment.ProcessorCount));
        }
    }
}
