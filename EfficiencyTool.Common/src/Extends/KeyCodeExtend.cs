using System;
using System.Collections.Generic;
using System.Linq;
using WindowsInput.Events;

namespace EfficiencyTool.Common.Extends
{
    public static class KeyCodeExtend
    {
        private static readonly Dictionary<string, KeyCode> Aliases = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
        {
            { "ctrl", KeyCode.Control }, { "leftctrl", KeyCode.LControl }, { "rightctrl", KeyCode.RControl },
            { "shift", KeyCode.Shift }, { "leftshift", KeyCode.LShift }, { "rightshift", KeyCode.RShift },
            { "alt", KeyCode.Alt }, { "leftalt", KeyCode.LAlt }, { "rightalt", KeyCode.RAlt },
            { "win", KeyCode.LWin }, { "leftwin", KeyCode.LWin }, { "rightwin", KeyCode.RWin },
            { "esc", KeyCode.Escape }, { "return", KeyCode.Enter }, { "del", KeyCode.Delete }
        };

        /// <summary>
        /// The key named by the text (a key name such as "A", "F8", "Enter", a digit, or ctrl, shift,
        /// alt, win); KeyCode.None when unknown.
        /// </summary>
        public static KeyCode ToKeyCode(this string name)
        {
            name = name?.Trim() ?? "";
            if (Aliases.TryGetValue(name, out var key)) return key;
            if (name.Length == 1 && char.IsDigit(name[0])) name = "D" + name;
            return Enum.TryParse(name, true, out key) ? key : KeyCode.None;
        }

        /// <summary>
        /// The keys of a text like "ctrl+shift+a" split at the separator; unknown names are left out.
        /// </summary>
        public static List<KeyCode> ToKeyCodes(this string keys, char separator)
        {
            return (keys ?? "").Split(separator).Select(x => x.ToKeyCode()).Where(x => x != KeyCode.None).ToList();
        }
    }
}
