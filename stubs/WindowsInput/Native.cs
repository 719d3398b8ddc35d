// Stand-in for the WindowsInput library: the low-level hook record.
using System;
using WindowsInput.Events;

namespace WindowsInput.Native
{
    [Flags]
    public enum KeyboardHookStructFlags
    {
        None = 0,
        LLKHF_INJECTED = 0x10
    }

    public struct KeyboardHookStruct
    {
        public KeyCode KeyCode;
        public int ScanCode;
        public KeyboardHookStructFlags Flags;
    }
}
