using System;
using System.Runtime.InteropServices;

namespace EfficiencyTool.Common.WinApis
{
    public static partial class Kernel32
    {
        /// <summary>
        /// Returns IntPtr.Zero on failure; any other handle must go to CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(int access, int inheritHandle, int processId);

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr handle);
    }
}
