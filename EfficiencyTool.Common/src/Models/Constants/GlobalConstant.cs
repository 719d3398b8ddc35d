using System;
using System.Collections.Generic;
using System.IO;

namespace EfficiencyTool.Common.Models.Constants
{
    public class GlobalConstant
    {
        public const string AppName = "EfficiencyTool";

        /// <summary>
        /// Separates the keys of a hotkey as stored and shown, e.g. "Ctrl＋Alt＋K".
        /// </summary>
        public const string HotkeySeparator = "＋";

        /// <summary>
        /// Where the app keeps its database, images, logs and OCR files.
        /// </summary>
        public static string AppFilePath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);

        /// <summary>
        /// Temporary images, deleted at every start.
        /// </summary>
        public static string ImageFilePath => Path.Combine(AppFilePath, "TempImages");

        public static string ImagePath => Path.Combine(AppFilePath, "Images");

        public static string OCRFilePath => Path.Combine(AppFilePath, "OCR");

        /// <summary>
        /// Programs that Windows finds without a full path.
        /// </summary>
        public static List<string> SystemApp { get; } = new List<string>
        {
            "cmd.exe", "notepad.exe", "calc.exe", "mspaint.exe", "explorer.exe", "control.exe", "taskmgr.exe", "regedit.exe"
        };

        /// <summary>
        /// Accounts allowed to upload to the action library.
        /// </summary>
        public static List<string> Admins { get; } = new List<string>();
    }
}
