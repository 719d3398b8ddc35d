using System;
using System.Runtime.InteropServices;

namespace EfficiencyTool.Common.Models.Structs
{
    /// <summary>
    /// The data of a WM_COPYDATA message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;

        public int cbData;

        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
