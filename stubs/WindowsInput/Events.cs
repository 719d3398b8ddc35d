// Stand-in for the WindowsInput library (global keyboard/mouse hooks and input simulation, not
// served by NuGet here): device input is not captured; event sources raise what they are fed.
using System.Collections.Generic;
using System.Linq;

namespace WindowsInput.Events
{
    /// <summary>
    /// Windows virtual-key codes.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        LButton = 0x01, RButton = 0x02, Cancel = 0x03, MButton = 0x04, XButton1 = 0x05, XButton2 = 0x06,
        Back = 0x08, Tab = 0x09, Clear = 0x0C, Enter = 0x0D, Shift = 0x10, Control = 0x11, Alt = 0x12,
        Pause = 0x13, CapsLock = 0x14, Escape = 0x1B, Space = 0x20, PageUp = 0x21, PageDown = 0x22,
        End = 0x23, Home = 0x24, Left = 0x25, Up = 0x26, Right = 0x27, Down = 0x28, PrintScreen = 0x2C,
        Insert = 0x2D, Delete = 0x2E,
        D0 = 0x30, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 0x41, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LWin = 0x5B, RWin = 0x5C, Apps = 0x5D,
        NumPad0 = 0x60, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 0x6A, Add = 0x6B, Separator = 0x6C, Subtract = 0x6D, Decimal = 0x6E, Divide = 0x6F,
        F1 = 0x70, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        NumLock = 0x90, Scroll = 0x91,
        LShift = 0xA0, RShift = 0xA1, LControl = 0xA2, RControl = 0xA3, LAlt = 0xA4, RAlt = 0xA5,
        Packet = 0xE7,
        KeyPressed = 0xFF
    }

    public enum ButtonCode
    {
        None,
        Left,
        Right,
        Middle,
        X,
        X1,
        X2
    }

    public class KeyDown
    {
        public KeyDown(KeyCode key)
        {
            Key = key;
        }

        public KeyCode Key { get; }
    }

    public class KeyUp
    {
        public KeyUp(KeyCode key)
        {
            Key = key;
        }

        public KeyCode Key { get; }
    }

    /// <summary>
    /// Keys pressed together.
    /// </summary>
    public class ChordClick
    {
        public ChordClick(IEnumerable<KeyCode> keys)
        {
            Keys = keys.ToList();
        }

        public ChordClick(params KeyCode[] keys) : this((IEnumerable<KeyCode>)keys)
        {
        }

        public IReadOnlyList<KeyCode> Keys { get; }
    }
}
