// Stand-in for VXNFramework.Sys (the maker's own framework, which can't be had): the processor
// count of this machine in a SYSTEM_INFO-like structure.
using System;

namespace VXNFramework.Sys
{
    public static class VXNOSUtil
    {
        public struct SYSTEM_INFO
        {
            public uint dwNumberOfProcessors;
        }

        /// <summary>Fills info with this machine's processor count.</summary>
        public static void GetSystemInfo(ref SYSTEM_INFO info)
        {
            info.dwNumberOfProcessors = (uint)Environment.ProcessorCount;
        }
    }
}
