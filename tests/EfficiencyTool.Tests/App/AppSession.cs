using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.ViewModels.Windows;
using Quicker.Server.Services;
using Stylet;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// Shows no window: records what the program shows and lets a test play the user in a dialog.
    /// It shows no message box (WPF's message-box types do not load under Mono).
    /// </summary>
    public class RecordingWindowManager : IWindowManager
    {
        public List<object> Shown { get; } = new List<object>();

        public Func<object, bool?> Dialog { get; set; } = vm => false;

        public void ShowWindow(object viewModel) => Shown.Add(viewModel);

        public bool? ShowDialog(object viewModel) => Dialog(viewModel);
    }

    /// <summary>
    /// The program as App and the bootstrapper start it: the tables created, then the root
    /// LoginViewModel built with the window manager and the event aggregator, which builds the
    /// panel's MainWindowViewModel.
    /// </summary>
    public static class AppSession
    {
        private static readonly object Lock = new object();
        private static LoginViewModel _login;

        public static RecordingWindowManager WindowManager { get; } = new RecordingWindowManager();

        public static string LibraryStore { get; } = TestEnvironment.NewFolder();

        public static LoginViewModel Login
        {
            get
            {
                lock (Lock)
                {
                    if (_login == null)
                    {
                        // The panel copies its images into the user's Pictures folder: keep that
                        // folder inside the test's own.
                        Environment.SetEnvironmentVariable("HOME", TestEnvironment.Root);
                        ActionLibraryService.StorePath = LibraryStore;
                        new ActionInfoSqliteHelper().CreateTable();
                        new ConfigSqliteHelper().CreateTable();
                        new UsedActionRecordSqLiteHelper().CreateTable();
                        new GlobalStateInfoSqliteHelper().CreateTable();
                        GlobalVariable.Version = "1.2.3.4";
                        _login = new LoginViewModel(WindowManager, new EventAggregator());
                    }
                    return _login;
                }
            }
        }

        public static MainWindowViewModel Main => Login.Main;

        /// <summary>
        /// Opens the panel as the middle click does, which fills it on first use. Here the
        /// foreground window cannot be asked for (no user32), so the rest of ShowMainWindow, which
        /// loads the current application's pages, is done by hand.
        /// </summary>
        public static void ShowPanel()
        {
            try
            {
                Main.ShowMainWindow(100, 100);
            }
            catch (DllNotFoundException)
            {
                Main.GetActionsByProcessName(false);
            }
        }

        public static Models.Windows.MainActionInfo Slot(string process, int page, int index)
        {
            ShowPanel();
            var tabs = process == "default1" ? Main.Main.DefaultActionInfos : Main.Main.CurrentApplicationActionInfos;
            return tabs.SelectMany(x => x.Actions).First(x => x.Page == page && x.Index == index);
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return condition();
        }

        public static string Log() => File.Exists(Path.Combine(Common.Utils.LogUtil.LogPath, "log.txt"))
            ? ReadShared(Path.Combine(Common.Utils.LogUtil.LogPath, "log.txt"))
            : string.Empty;

        private static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
