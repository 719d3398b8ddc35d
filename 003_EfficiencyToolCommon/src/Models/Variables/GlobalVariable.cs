using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.Common.Models.Variables
{
    public class GlobalVariable
    {
        /// <summary>
        /// Empty while nobody is logged in; rows and config keys of that state carry no user name.
        /// </summary>
        public static string UserName { get; set; } = string.Empty;

        public static UserType UserType { get; set; }

        /// <summary>
        /// True when another instance already runs; nothing is reported then.
        /// </summary>
        public static bool MutexResult { get; set; }

        /// <summary>
        /// Icon bytes by path or URL.
        /// </summary>
        public static ConcurrentDictionary<string, byte[]> Icons { get; } = new ConcurrentDictionary<string, byte[]>();

        /// <summary>
        /// The last clipboard changes, oldest first.
        /// </summary>
        public static List<ClipboardInfo> ClipboardInfos { get; set; } = new List<ClipboardInfo>();

        /// <summary>
        /// The process of the window in front when the panel was called up.
        /// </summary>
        public static int CurrentWindowProcessId { get; set; }

        /// <summary>
        /// The window under the mouse when the panel was called up.
        /// </summary>
        public static IntPtr ShowMainWindowBeforeMousePositionWindow { get; set; }

        /// <summary>
        /// The window in front before the panel was shown.
        /// </summary>
        public static IntPtr ShowBeforeForegroundWindow { get; set; }

        /// <summary>
        /// The global keyboard hook; created at start-up.
        /// </summary>
        public static IKeyboardEventSource Keyboard { get; set; }
    }
}
