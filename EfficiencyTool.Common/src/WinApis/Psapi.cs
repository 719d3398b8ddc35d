using System;
using System.Runtime.InteropServices;
using System.Text;

namespace EfficiencyTool.Common.WinApis
{
    public static partial class Psapi
    {
        /// <summary>
        /// size counts characters; pass the builder's capacity.
        /// </summary>
        [DllImport("psapi.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetModuleFileNameEx(IntPtr process, IntPtr module, StringBuilder fileName, int size);
    }
}
