// Stand-in for the WindowsInput library: the low-level hook record.
using System;
using WindowsInput.Events;

namespace WindowsInput.Native
{
    [Flags]
    public enum KeyboardHookStructFlags
    {
        None = 0,
        LLKHF_EXTENDED = 0x01,
        LLKHF_LOWER_IL_INJECTED = 0x02,
        LLKHF_INJECTED = 0x10,
        LLKHF_ALTDOWN = 0x20,
        LLKHF_UP = 0x80
    }

    public struct KeyboardHookStruct
    {
        public KeyCode KeyCode;
        public int ScanCode;
        public KeyboardHookStructFlags Flags;
        public int Time;
        public IntPtr ExtraInfo;
    }
}
