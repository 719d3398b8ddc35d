using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.ViewModels.Windows;
using Quicker.Server.Services;
using Stylet;
using System.Windows;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// Shows no window: records what the program shows and lets a test play the user in a dialog
    /// or a message box.
    /// </summary>
    public class RecordingWindowManager : IWindowManager, IMessageBoxManager
    {
        public List<object> Shown { get; } = new List<object>();

        public Func<object, bool?> Dialog { get; set; } = vm => false;

        /// <summary>
        /// The user's answer to a message box that asks; one that only tells is answered OK.
        /// </summary>
        public MessageBoxResult Answer { get; set; } = MessageBoxResult.No;

        public void ShowWindow(object viewModel) => Shown.Add(viewModel);

        public bool? ShowDialog(object viewModel) => Dialog(viewModel);

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
            MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxResult cancelResult = MessageBoxResult.None,
            IDictionary<MessageBoxResult, string> buttonLabels = null, FlowDirection? flowDirection = null,
            TextAlignment? textAlignment = null)
        {
            return buttons == MessageBoxButton.OK ? MessageBoxResult.OK : Answer;
        }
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
        private static WindowsInput.Events.Sources.IKeyboardEventSource _keyboard;
        private static WindowsInput.Events.Sources.IMouseEventSource _mouse;

        public static EventAggregator Events { get; } = new EventAggregator();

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
                        ShipImagesWhereThePanelReadsThem();
                        new ActionInfoSqliteHelper().CreateTable();
                        new ConfigSqliteHelper().CreateTable();
                        new UsedActionRecordSqLiteHelper().CreateTable();
                        new GlobalStateInfoSqliteHelper().CreateTable();
                        GlobalVariable.Version = "1.2.3.4";
                        _login = new LoginViewModel(WindowManager, Events);
                        _keyboard = GlobalVariable.Keyboard;
                        _mouse = GlobalVariable.Mouse;
                    }
                    // Other tests swap the shared window manager, event aggregator and hooks; the
                    // program's own are put back.
                    ViewModelBase.WindowManger = WindowManager;
                    ViewModelBase.EventAggregator = Events;
                    GlobalVariable.Keyboard = _keyboard;
                    GlobalVariable.Mouse = _mouse;
                    _keyboard.Enabled = true;
                    return _login;
                }
            }
        }

        public static MainWindowViewModel Main => Login.Main;

        /// <summary>
        /// The panel reads its images at BaseDirectory + "Resources/Images"; this test host gives
        /// the base folder without its closing separator, so they are copied where that points.
        /// </summary>
        private static void ShipImagesWhereThePanelReadsThem()
        {
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Images");
            var read = AppDomain.CurrentDomain.BaseDirectory + "Resources/Images";
            if (Directory.Exists(read))
            {
                return;
            }
            Directory.CreateDirectory(read);
            foreach (var file in Directory.GetFiles(shipped))
            {
                File.Copy(file, Path.Combine(read, Path.GetFileName(file)));
            }
        }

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

        /// <summary>
        /// A new user whose panel an earlier start has filled: the 12 default slots and three pages
        /// of 12, all empty, loaded as ShowMainWindow loads them.
        /// </summary>
        public static void NewPanel()
        {
            _ = Login;
            GlobalVariable.UserName = "user-" + Guid.NewGuid().ToString("N");
            var helper = new ActionInfoSqliteHelper();
            for (var i = 0; i < 48; i++)
            {
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = i < 12 ? "default1" : "default2",
                    Page = i < 12 ? 1 : (i - 12) / 12 + 1,
                    Index = i % 12
                });
            }
            Main.GetCurrentUserActions();
            Main.GetActionsByProcessName(true);
        }

        /// <summary>
        /// The slot on the current application's pages.
        /// </summary>
        public static MainActionInfo Slot(int page, int index)
        {
            return Main.Main.CurrentApplicationActionInfos.SelectMany(x => x.Actions).First(x => x.Page == page && x.Index == index);
        }

        /// <summary>
        /// Stores steps in the slot's row and shows the title in the slot, as a save does.
        /// </summary>
        public static void Fill(MainActionInfo slot, string title, ActionCategory category, params ActionList[] steps)
        {
            var helper = new ActionInfoSqliteHelper();
            var row = helper.GetActionById(slot.Id);
            row.Title = title;
            row.Category = category;
            row.Json = JsonUtil.ObjectToJson(steps.ToList());
            helper.Update(row);
            slot.Title = title;
            slot.Category = category;
        }

        /// <summary>
        /// A step that writes text, or the variable named by textVariable, into a file.
        /// </summary>
        public static ActionList WriteFile(string file, string text, string textVariable = null) => new ActionList
        {
            ActionType = ActionType.WriteTextFileAction,
            InputVariables =
            {
                new VariableInfo { Type = LanguageKey.NeedsToBeWritten, ValueType = VariableValueType.String, Name = textVariable, Value = text },
                new VariableInfo { Type = LanguageKey.FilePath, ValueType = VariableValueType.String, Value = file },
                new VariableInfo { Type = LanguageKey.Encoding, ValueType = VariableValueType.String, Value = "UTF8" }
            }
        };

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

        public static string Log() => File.Exists(Path.Combine(LogUtil.LogPath, "log.txt"))
            ? ReadShared(Path.Combine(LogUtil.LogPath, "log.txt"))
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
