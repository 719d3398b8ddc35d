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

        /// <summary>
        /// The global mouse hook; created at start-up.
        /// </summary>
        public static IMouseEventSource Mouse { get; set; }

        /// <summary>
        /// The fixed key chords (F8, CtrlV, AltTab) and the QuickLaunch key, by name.
        /// </summary>
        public static Dictionary<string, KeyChordEventSource> Listener { get; } = new Dictionary<string, KeyChordEventSource>();

        /// <summary>
        /// Each action's hotkey chord, by action id.
        /// </summary>
        public static Dictionary<string, KeyChordEventSource> ActionListener { get; } = new Dictionary<string, KeyChordEventSource>();

        /// <summary>
        /// True while a hotkey is being recorded; hotkeys run no action then.
        /// </summary>
        public static bool IsRecordingKey { get; set; }

        /// <summary>
        /// The program's version, set by App.
        /// </summary>
        public static string Version { get; set; } = string.Empty;

        /// <summary>
        /// True when the action table was empty at start.
        /// </summary>
        public static bool IsFirstRun { get; set; }

        /// <summary>
        /// True until the panel has been filled; showing the panel fills it then.
        /// </summary>
        public static bool IsFirstShowMainWindow { get; set; } = true;

        public static bool IsHasUsedActionRecord { get; set; }

        public static bool IsUsersStay { get; set; }

        public static string CPUName { get; set; } = string.Empty;

        /// <summary>
        /// Days since the first start, counting that day as 1.
        /// </summary>
        public static int UsedDay { get; set; }

        public static int DaysRemaining { get; set; }

        /// <summary>
        /// True while the sign-in window is open.
        /// </summary>
        public static bool IsShowRegister { get; set; }

        public static bool HasValidOrder { get; set; }

        /// <summary>
        /// Screen scale of the panel's screen and of the primary screen (1 at 96 DPI).
        /// </summary>
        public static double ProportionX { get; set; } = 1;

        public static double ProportionY { get; set; } = 1;

        public static double PrimaryScreenProportionX { get; set; } = 1;

        public static double PrimaryScreenProportionY { get; set; } = 1;

        public static int ShowMainWindowMouseX { get; set; }

        public static int ShowMainWindowMouseY { get; set; }

        /// <summary>
        /// The application the user was in when the panel was called up.
        /// </summary>
        public static IntPtr CurrentApplicationHandle { get; set; }

        public static string ForegroundWindowProcessName { get; set; } = string.Empty;

        /// <summary>
        /// The program's own windows, which never count as the current application.
        /// </summary>
        public static List<IntPtr> AppHandles { get; } = new List<IntPtr>();

        /// <summary>
        /// Files cut in Explorer, moved by the next Ctrl+V there.
        /// </summary>
        public static List<string> CutFiles { get; } = new List<string>();

        /// <summary>
        /// Ids of the actions open in an editor.
        /// </summary>
        public static List<string> CurrentEditActionIds { get; } = new List<string>();

        /// <summary>
        /// Library action details (JSON) by action id.
        /// </summary>
        public static ConcurrentDictionary<string, string> ActionLibraryDetailInfos { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The tags of the library's actions.
        /// </summary>
        public static List<string> ActionTags { get; set; } = new List<string>();

        /// <summary>
        /// Icons of the installed applications by target path.
        /// </summary>
        public static ConcurrentDictionary<string, byte[]> ApplicationList { get; } = new ConcurrentDictionary<string, byte[]>();

        /// <summary>
        /// True when the images live in the program's data folder rather than the configured one.
        /// </summary>
        public static bool IsUseDefaultAppDataPath { get; set; } = true;
    }
}
