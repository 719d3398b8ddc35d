/*
 * The main window's view model: it builds the MainWindowModel held in Main, answers menu and
 * toolbar commands, and runs or edits the action items shown in its tabs. Many commands first
 * report a usage event through AsynSend and then open a window, jump to a link or change a flag on
 * Main. Settings and action-library windows are opened once, and the view model keeps a reference
 * to each; later requests bring that window to the front. Right-click menus are rebuilt from the
 * item's state each time they open, and ActionMenuCmd routes the chosen entry back to the matching
 * command method by name. Copy and cut mark a single action across both tab collections and store
 * it as JSON in Main.ActionInfo, which the paste entry checks.
 */
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.Common.Models.Constants;
using GongSolutions.Wpf.DragDrop;
using log4net;
using Microsoft.VisualBasic.Devices;
using Quicker.Server.Services;
using Stylet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;
using TSCommon;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string, object>>, IHandle, GongSolutions.Wpf.DragDrop.IDropTarget
    {
        private static object _lockObject;
        private static object _syncObject;
        private System.Timers.Timer _timer;
        /// <summary>
        /// Set to Uninited in the constructor before InitRegister runs.
        /// </summary>
        private RegisterLimitStatus _registerLimitStatus;
        private bool _isTimerBusy;
        private ulong _timerTickCount;

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MainWindowViewModel()
        {
            // Any failure during construction is logged and swallowed, so later steps, such as
            // filling ActionTypes, may be left unfinished.
            try
            {
                //v - set default value
                _registerLimitStatus = RegisterLimitStatus.Uninited;
                // Main must exist before the lines below write UserTip and ActionTypes.
                this.Main = new MainWindowModel();
                // Subscribes under the same token that ClosedCmd later unsubscribes with.
                EventAggregator.Subscribe(this, EventAggregatorToken.MainWindowViewModelToken);
                // Passes the timestamp of the current moment plus one day.
                LimitUtil.UpdateLimitedInfo(TimeStampUtil.ToTimestamp(DateTime.Now.AddDays(1)));
                InitRegister();

                //提示
                Main.UserTip = object.Equals(UserType.Test, GlobalVariable.UserType) ? LanguageUtil.GetValue(LanguageKey.TestUserTip) : LanguageUtil.GetValue(LanguageKey.RegisteredUserTip);
                LanguageUtil.SetCurrentLanguage(LanguageUtil.GetCurrentLanguage(), false);

                // ActionTypes gets one entry added per atomic operation of a newly built editor
                // model, in that model's order.
                foreach (var atomicOperation in new CombinationActionEditorModel().AllAtomicOperations)
                {
                    Main.ActionTypes.Add(atomicOperation.ActionType);
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }
        #endregion

        #region Public Properties
        private MainWindowModel _main;
        /// <summary>
        /// The model.
        /// </summary>
        public MainWindowModel Main
        {
            get
            {
                return _main;
            }
            set
            {
                // Assigning the value already held raises no change notification; the same guard
                // is used by the other properties below.
                if (object.Equals(_main, value))
                {
                    return;
                }
                _main = value;
                OnPropertyChanged("Main");
            }
        }

        private ActionLibraryViewModel _actionLibrary;
        /// <summary>
        /// The model.
        /// </summary>
        public ActionLibraryViewModel ActionLibrary
        {
            get
            {
                return _actionLibrary;
            }
            set
            {
                if (object.Equals(_actionLibrary, value))
                {
                    return;
                }
                _actionLibrary = value;
                OnPropertyChanged("ActionLibrary");
            }
        }


        private SetViewModel _set;
        /// <summary>
        /// The model.
        /// </summary>
        public SetViewModel Set
        {
            get
            {
                return _set;
            }
            set
            {
                if (object.Equals(_set, value))
                {
                    return;
                }
                _set = value;
                OnPropertyChanged("Set");
            }
        }


        private ExpirationReminderViewModel _expirationReminder;
        /// <summary>
        /// The model.
        /// </summary>
        public ExpirationReminderViewModel ExpirationReminder
        {
            get
            {
                return _expirationReminder;
            }
            set
            {
                if (object.Equals(_expirationReminder, value))
                {
                    return;
                }
                _expirationReminder = value;
                OnPropertyChanged("ExpirationReminder");
            }
        }
        #endregion

        public void TopmostCmd()
        {
            try
            {
                // Sends "start" when Main.Topmost is true and "close" otherwise, as the third
                // argument.
                AsynSend(
                    "Tool_Function",
                                    "Topping",
                                    Main.Topmost ? "start" : "close");
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        public void TurnPagesCmd(MainTabActionInfo item)
        {
            try
            {
                // Only the clicked item stays selected; every other tab in the collection is
                // deselected in the loop.
                item.IsSelected = true;
                foreach (var i in Main.CurrentApplicationActionInfos)
                    i.IsSelected = i == item;

                // SubPage is one-based: the item at index 0 gives page 1. An item not in the
                // collection gives IndexOf -1, so SubPage becomes 0.
                var index = Main.CurrentApplicationActionInfos.IndexOf(item);
                Main.SubPage = index + 1;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        #region Menu方法
        public void CheckForUpdatesCmd()
        {
            try
            {
                // The process id from SharedInfo is passed with the current culture and the main
                // window as owner.
                var pid = SharedInfo.Instance().GetPID();
                UpdateCom.Helpers.UpdaterHelper.CheckUpdateWithMenu(LanguageUtil.CurLanuageCultureInfo, pid, System.Windows.Application.Current.MainWindow);
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        public void SettingCmd()
        {
            try
            {
                // A new settings window is created only while Set is null; otherwise the existing
                // one is brought to the front.
                if (Set == null)
                {
                    Set = new SetViewModel();
                    ShowWindow(Set);
                }
                else
                {
                    Set.SetForegroundWindow();
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        public void FeedBackCmd()
        {
            // The list is declared outside the try, so any details gathered before an exception
            // are still sent with the feedback.
            List<string> otherInfo = new List<string>();
            try
            {
                // Each screen adds a "width*height" entry; two screens could give "1920*1080" and
                // "1280*720", followed by the OS name with "(x64)" or "(x86)", the CPU name and
                // the user type, all joined with " | ".
                foreach (Screen s in Screen.AllScreens)
                {
                    otherInfo.Add(string.Format("{0}*{1}", s.Bounds.Width, s.Bounds.Height));
                }
                otherInfo.Add(new ComputerInfo().OSFullName + (Environment.Is64BitOperatingSystem ? "(x64)" : "(x86)"));
                otherInfo.Add(GlobalVariable.CPUName);
                otherInfo.Add(GlobalVariable.UserType.ToString());
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
            {
                // This block is not inside the try, so the feedback window opens even when
                // collecting the details failed, and its own exceptions are not caught here.
                var pid = SharedInfo.Instance().GetPID();
                CommonRegister.Helpers.FeedBackHelper.ShowFeedBackWin(LanguageUtil.CurLanuageCultureInfo, pid, string.Join(" | ", otherInfo), System.Windows.Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Opens the log dir command.
        /// </summary>
        public void OpenLogDirCmd()
        {
            try
            {
                // Opens the Logs folder under the application base directory through the shell; if
                // it fails, for example when the folder does not exist, the exception is logged.
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"));
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Learns the on line command.
        /// </summary>
        public void LearnOnLineCmd()
        {
            try
            {
                AsynSend(
                    "Tool_Function",
                                    "Introductory_Teaching",
                        "");
                // The usage event is sent first, then the course link is opened with an empty
                // argument.
                SharedInfo.Instance().JumpLink(ProductLinkType.AiCourse, string.Empty);
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the about window command.
        /// </summary>
        public void OpenAboutWindowCmd()
        {
            try
            {
                ShowWindow(new AboutViewModel());
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }
        #endregion

        #region 动作库方法
        public void ExcuteActionCmd(MainActionInfo item)
        {
            ExcuteActionCmd(item, null);
        }

        /// <summary>
        /// Runs on a thread-pool task: it waits 1 s, plus a further 1.5 s when the main menu is
        /// open (2.5 s in total). It then clears IsOutClickEvent, hides the loading indicator and
        /// executes the action. A null or empty cmd uses the one-argument ExcuteActionImpl. Main's
        /// properties are therefore written from a background thread.
        /// </summary>
        private void ExcuteActionCmd(MainActionInfo item, string cmd) //item:当前项
        {
            var task = Task.Run(delegate
            {
                Task.Delay(1000).Wait();
                if (Main.IsOpenMenu)
                {
                    Thread.Sleep(1500);
                    Main.IsOutClickEvent = false;
                }
                else
                {
                    Main.IsOutClickEvent = false;
                }

                Main.IsShowLoading = false;

                if (!string.IsNullOrEmpty(cmd))
                    ExcuteActionImpl(item, cmd);
                else
                    ExcuteActionImpl(item);
            });

            // Exceptions thrown in the task are logged here rather than rethrown, so a caller
            // never sees them.
            task.ContinueWith(t =>
            {
                if (t.Exception != null)
                    LogUtil.Logger.Error(t.Exception.Message, t.Exception);
            });
        }
        #endregion

        #region 右键菜单方法

        public void ActionMenuCmd(MainActionContextMenuInfo item)
        {
            // The id is looked up in the default tabs first and then in the current application's
            // tabs; if neither has it, the menu entry does nothing.
            var mainActionInfo = GetActionInfo(Main.DefaultActionInfos, item.Id);
            if (mainActionInfo == null)
            {
                mainActionInfo = GetActionInfo(Main.CurrentApplicationActionInfos, item.Id);
            }

            if (mainActionInfo == null)
            {
                return;
            }

            // Entries built with nameof match their command method. Any other string, including
            // commands parsed from an item's AttachMenu, is passed to the action for execution.
            switch (item.Command)
            {
                case nameof(UploadActionCmd):
                    UploadActionCmd(mainActionInfo);
                    break;
                case nameof(ShearCmd):
                    ShearCmd(mainActionInfo);
                    break;
                case nameof(DeleteCmd):
                    DeleteCmd(mainActionInfo);
                    break;
                case nameof(CreateBaseActionCmd):
                    CreateBaseActionCmd(mainActionInfo);
                    break;
                case nameof(FindFromActionLibraryCmd):
                    FindFromActionLibraryCmd(mainActionInfo);
                    break;
                case nameof(OpenFileCmd):
                    OpenFileCmd(mainActionInfo);
                    break;
                case nameof(RunProgramCmd):
                    RunProgramCmd(mainActionInfo);
                    break;
                case nameof(RunCmd):
                    RunCmd(mainActionInfo);
                    break;
                case nameof(CreateConstituteActionCmd):
                    CreateConstituteActionCmd(mainActionInfo);
                    break;
                case nameof(CopyCmd):
                    CopyCmd(mainActionInfo);
                    break;
                case nameof(SetActionHotkeyCmd):
                    SetActionHotkeyCmd(mainActionInfo);
                    break;
                case nameof(SimulateKeysCmd):
                    SimulateKeysCmd(mainActionInfo);
                    break;
                case nameof(PasteCmd):
                    PasteCmd(mainActionInfo);
                    break;
                case nameof(EditCmd):
                    EditCmd(mainActionInfo);
                    break;
                default:
                    ExcuteActionCmd(mainActionInfo, item.Command);
                    break;
            }
        }

        /// <summary>
        /// Hides the main window.
        /// </summary>
        public void CloseCmd()
        {
            // The window is hidden, and IsShow is set to false to match.
            HideMainWindow();
            Main.IsShow = false;
        }

        public override void ClosedCmd()
        {
            // Uses the same token as the constructor's Subscribe.
            EventAggregator.Unsubscribe(this, EventAggregatorToken.MainWindowViewModelToken);
            base.ClosedCmd();
        }

        public void UserCmd()
        {
            // A test user with created basic actions must confirm that they will be emptied; any
            // answer other than Yes stops here. With no created actions there is no prompt, but
            // the list is still cleared below.
            if (object.Equals(UserType.Test, GlobalVariable.UserType) && Main.CreateBasicActions.Count > 0 && this.ShowMessageBox(LanguageKey.CreateCompoundCommandsWillBeEmpty, null, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            if (object.Equals(UserType.Test, GlobalVariable.UserType))
            {
                ClearCreateBasicActions();
            }
            // Test users report "sign_in_" plus the days used, so 3 days gives "sign_in_3"; other
            // users report "information".
            AsynSend(
                    "Tool_Function",
                                    "User_Center",
                                    object.Equals(UserType.Test, GlobalVariable.UserType) ? string.Format("sign_in_{0}", GlobalVariable.UsedDay) : "information");

            // IsShowRegister is true only while the register window is shown by the call below.
            GlobalVariable.IsShowRegister = true;
            CommonRegister.Helpers.RegisterWithoutWrapperHelper.ShowRegister();
            GlobalVariable.IsShowRegister = false;
        }

        public void BuyCmd()
        {
            // Reports the days used, the current time as "HH:mm" (for example "14:05") and the
            // first action's name before opening the buy link.
            AsynSend(
                    "Tool_Function",
                                    "Shopping_Cart",
                                    string.Format("{0}", GlobalVariable.UsedDay));
            AsynSend(
                "Users", 
                "Buy_Time",
                string.Format("{0}", System.DateTime.Now.ToString("HH:mm")));
            AsynSend(
                "Users", "Before_Buy_Action_First", Main.ActionFirstName);
            // The whole usage table is read; when it is empty, the most-used action event is
            // skipped.
            var usedActionRecordSqLiteHelper = new UsedActionRecordSqLiteHelper();
            var usedActionRecords = usedActionRecordSqLiteHelper.ReadFullTable();
            if (usedActionRecords.Count > 0)
            {
                // When several records tie on the highest Count, OrderByDescending keeps
                // their original order, so the first one read wins.
                var maxUsedActionRecord = usedActionRecords.OrderByDescending(t => t.Count).First();
                AsynSend(
                    "Users",
                    "Before_Buy_Action_Most", maxUsedActionRecord.ActionName);
            }
            SharedInfo.Instance().JumpLink(ProductLinkType.Buy, string.Empty);
        }

        public void SearchCmd()
        { }

        public void MenuCmd()
        {
            // Sets the same flag that MenuOpeningCmd sets; ExcuteActionCmd waits longer while it
            // is set.
            Main.IsOpenMenu = true;
        }

        public void StopCmd()
        {
            // The stop and quit requests are not handled here: a dictionary whose only key names
            // the command, with a null value, goes to subscribers of the login view model token.
            EventAggregator.Publish(new Dictionary<string, object>() { { "StopCmd", null } }, EventAggregatorToken.LoginViewModelToken);
        }
        public void QuitCmd()
        {
            EventAggregator.Publish(new Dictionary<string, object>() { { "QuitCmd", null } }, EventAggregatorToken.LoginViewModelToken);
        }
        #endregion

        #region 方法
        /// <summary>
        /// Actions the library command.
        /// </summary>
        public void ActionLibraryCmd()
        {
            AsynSend("Tool_Function", "Action_Library", "title");
            if (ActionLibrary == null)
            {
                // The action library window is created once with a null argument; later calls
                // bring the same window to the front.
                ActionLibrary = new ActionLibraryViewModel(null);
                ShowWindow(ActionLibrary);
            }
            else
            {
                ActionLibrary.SetForegroundWindow();
            }
        }

        public void MenuOpeningCmd()
        {
            // IsOpenMenu follows the menu's open state, which sets the extra delay in
            // ExcuteActionCmd.
            Main.IsOpenMenu = true;
        }

        public void MenuClosingCmd()
        {
            Main.IsOpenMenu = false;
        }

        public void ContextMenuOpeningCmd(MainActionInfo item)
        {
            if (item == null)
            {
                return;
            }

            // Entries are rebuilt on each opening. An item that IsCanEdit rejects gets its menu
            // closed with no entries.
            item.ContextMenus.Clear();
            if (!IsCanEdit(item))
            {
                item.IsOpenMenu = false;
                return;
            }

            #region 加载菜单

            List<MainActionContextMenuInfo> menus = new List<MainActionContextMenuInfo>();
            // An item with neither icon nor title is an empty slot and gets the create and find
            // entries; any other item gets the edit entries.
            if (string.IsNullOrEmpty(item.Icon) && string.IsNullOrEmpty(item.Title))
            {
                // Paste is offered when a copied or cut action is held in Main.ActionInfo, or when
                // the clipboard text contains the action library URL with "/v1/actions/".
                if (!string.IsNullOrEmpty(Main.ActionInfo) || ClipboardUtil.GetText().Contains(ActionLibraryService.Url + "/v1/actions/"))
                {
                    menus.Add(new MainActionContextMenuInfo()
                    {
                        Id = item.Id,
                        Header = LanguageUtil.GetValue(LanguageKey.OffsetToThisItemPaste),
                        Command = nameof(PasteCmd),
                    });
                }
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.FindMethod),
                    Command = nameof(FindFromActionLibraryCmd),
                });
                menus.Add(new MainActionContextMenuInfo() { Id = item.Id, Type = ContextMenuType.Divider, });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.CreatingAtomicOperations),
                    Command = nameof(CreateBaseActionCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.CreatingCompoundCommands),
                    Command = nameof(CreateConstituteActionCmd),
                });
                menus.Add(new MainActionContextMenuInfo() { Id = item.Id, Type = ContextMenuType.Divider, });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.StartingTheProgram),
                    Command = nameof(RunProgramCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.QuicklyOpenTheLocation),
                    Command = nameof(OpenFileCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.ExecutionSimulatedKeys),
                    Command = nameof(SimulateKeysCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.Run),
                    Command = nameof(RunCmd),
                });
            }
            else
            {
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.Edit),
                    Command = nameof(EditCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.Copy),
                    Command = nameof(CopyCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.Cut),
                    Command = nameof(ShearCmd),
                });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.Delete),
                    Command = nameof(DeleteCmd),
                });

                if (!string.IsNullOrEmpty(item.AttachMenu))
                {
                    menus.Add(new MainActionContextMenuInfo() { Id = item.Id, Type = ContextMenuType.Divider, });
                    // AttachMenu holds one entry per line; carriage returns are removed before the
                    // text is split on line feeds.
                    var attachmenus = item.AttachMenu.Replace("\r", "").Split('\n');
                    foreach (var attachmenu in attachmenus)
                    {
                        // Blank lines are skipped, as are lines longer than four characters that
                        // start with "////"; a line of exactly "////" is not skipped.
                        if (string.IsNullOrEmpty(attachmenu.Trim()) || (attachmenu.Length > 4 && object.Equals(@"////", attachmenu.Substring(0, 4)))) continue;
                        var menuItem = new MainActionContextMenuInfo();
                        // The header is the text before the first '|', and the command (set below)
                        // is the text after the last '|'. A line without '|' uses the whole line
                        // as both.
                        var header = attachmenu.Split('|').First();

                        if ((header.Contains("[") && header.Contains("]")) || (header.Contains("(") && header.Contains(")")))
                        {
                            if (header.Contains("[") && header.Contains("]"))
                            {
                                // The greedy pattern takes everything from the first '[' to the
                                // last ']'; only text starting with "url:" becomes the icon, with
                                // that prefix removed.
                                Regex re = new Regex(@"(?i)(?<=\[)(.*)(?=\])");
                                if (re.Match(header).Value.StartsWith("url:", StringComparison.Ordinal))
                                {
                                    menuItem.Icon = re.Match(header).Value.Substring(4);
                                }
                            }

                            if (header.Contains("(") && header.Contains(")"))
                            {
                                // The tip is the first non-empty text inside parentheses.
                                Regex tips = new Regex(@"(?is)(?<=\()[^\)]+(?=\))");
                                var tip = tips.Match(header).Value;
                                if (!string.IsNullOrEmpty(tip))
                                {
                                    menuItem.Tip = tip;
                                }
                            }
                            // For "Open [url:a.png](hint)|run" the icon is "a.png", the tip is
                            // "hint" and the header becomes "Open ", because both marked parts are
                            // removed from it.
                            menuItem.Header = header.Replace("[url:" + menuItem.Icon + "]", "").Replace("(" + menuItem.Tip + ")", "");
                        }
                        else
                        {
                            menuItem.Header = attachmenu.Split('|').First();
                        }
                        // Last() takes the text after the final '|', so a command can never
                        // contain '|'.
                        menuItem.Command = attachmenu.Split('|').Last();

                        menuItem.Id = item.Id;
                        menus.Add(menuItem);
                    }
                }
                menus.Add(new MainActionContextMenuInfo() { Id = item.Id, Type = ContextMenuType.Divider, });
                menus.Add(new MainActionContextMenuInfo()
                {
                    Id = item.Id,
                    Header = LanguageUtil.GetValue(LanguageKey.SetAKeyToLaunchItem),
                    Command = nameof(SetActionHotkeyCmd),
                });
                // The upload entry is added only when IsAdmin is true, and its header is fixed
                // text rather than a LanguageUtil value.
                if (IsAdmin)
                {
                    menus.Add(new MainActionContextMenuInfo()
                    {
                        Id = item.Id,
                        Header = "上传动作",
                        Command = nameof(UploadActionCmd),
                    });
                }
            }
            #endregion
            // The built list is added to the item's menu in one call after all entries are made.
            item.ContextMenus.AddRange(menus);
        }

        public void ContextMenuClosingCmd(MainActionInfo item)
        {
            if (item == null)
            {
                return;
            }
            // Closing resets the item's flag and empties its entries; the next opening rebuilds
            // them.
            item.IsOpenMenu = false;
            item.ContextMenus.Clear();
        }

        /// <summary>
        /// Copys the command.
        /// </summary>
        /// <param name="item">The item.</param>
        public void CopyCmd(MainActionInfo item)
        {
            // Clears any Copy or Shear mark in both tab collections so that only one action
            // carries a mark at a time.
            if (!IsCanEdit(item))
            {
                return;
            }
            foreach (var mainTabActionInfo in Main.DefaultActionInfos)
            {
                foreach (var actionInfo in mainTabActionInfo.Actions)
                {
                    if (object.Equals(ActionStatus.Copy, actionInfo.Status) || object.Equals(ActionStatus.Shear, actionInfo.Status))
                    {
                        actionInfo.Status = ActionStatus.None;
                    }
                }
            }

            foreach (var mainTabActionInfo in Main.CurrentApplicationActionInfos)
            {
                foreach (var actionInfo in mainTabActionInfo.Actions)
                {
                    if (object.Equals(ActionStatus.Copy, actionInfo.Status) || object.Equals(ActionStatus.Shear, actionInfo.Status))
                    {
                        actionInfo.Status = ActionStatus.None;
                    }
                }
            }

            // The status is set before serializing, so the JSON in Main.ActionInfo records the
            // Copy status.
            item.Status = ActionStatus.Copy;
            Main.ActionInfo = JsonUtil.ObjectToJson(item);
            // The clipboard is emptied, so the paste entry is then offered because of
            // Main.ActionInfo and not because of an action URL left on the clipboard.
            ClipboardUtil.Clear();
        }

        /// <summary>
        /// Shears the command.
        /// </summary>
        /// <param name="item">The item.</param>
        public void ShearCmd(MainActionInfo item)
        {
            // Same as CopyCmd but with the Shear status; the clipboard is left unchanged.
            if (!IsCanEdit(item))
            {
                return;
            }
            foreach (var mainTabActionInfo in Main.DefaultActionInfos)
            {
                foreach (var actionInfo in mainTabActionInfo.Actions)
                {
                    if (object.Equals(ActionStatus.Copy, actionInfo.Status) || object.Equals(ActionStatus.Shear, actionInfo.Status))
                    {
                        actionInfo.Status = ActionStatus.None;
                    }
                }
            }

            foreach (var mainTabActionInfo in Main.CurrentApplicationActionInfos)
            {
                foreach (var actionInfo in mainTabActionInfo.Actions)
                {
                    if (object.Equals(ActionStatus.Copy, actionInfo.Status) || object.Equals(ActionStatus.Shear, actionInfo.Status))
                    {
                        actionInfo.Status = ActionStatus.None;
                    }
                }
            }

            // The status is set before serializing, so the stored JSON records the Shear status.
            item.Status = ActionStatus.Shear;
            Main.ActionInfo = JsonUtil.ObjectToJson(item);
        }
        #endregion
    }
}
