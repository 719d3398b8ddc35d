/*
 * Handles the main window's native messages, the messages it receives through the event
 * aggregator, and drag-and-drop between action slots. When the view loads, the window is made
 * topmost and non-activating, and two message hooks are attached. One hook shows the window when
 * another process sends a WM_COPYDATA request; the other joins the clipboard viewer chain and
 * keeps a short history of clipboard contents. Dictionary messages are dispatched by key to add,
 * update, refresh or reset a slot, which is looked up by id first in the default pages and then in
 * the per-application pages. Adding an action downloads its definition on a background task,
 * writes it to SQLite and then publishes the action id with its hotkey key codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Structs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Control.Utils;
using EfficiencyTool.Models.Windows;
using GongSolutions.Wpf.DragDrop;
using Quicker.Server.Responses.ActionLibrarys;
using Quicker.Server.Services;
using Stylet;
using ClipboardType = EfficiencyTool.Common.Enums.ClipboardType;
using ClipboardInfo = EfficiencyTool.Common.Models.DataStructures.ClipboardInfo;
using Clipboard = System.Windows.Clipboard;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string, object>> ,IDropTarget
    {
        /// <summary>
        /// Returns false when the point (X, Y) lies inside the window's client area, meaning the
        /// window bounds shrunk by each border thickness, with the edges counted as inside. X and Y
        /// are first divided by the global proportions; for example, X = 1500 with ProportionX =
        /// 1.5 is compared as 1000.
        /// </summary>
        public bool IsNotOnWindow()
        {
            // The cast truncates toward zero after scaling, so 999.9 becomes 999 before it is
            // compared.
            var x = (int)(X / GlobalVariable.ProportionX);
            var y = (int)(Y / GlobalVariable.ProportionY);
            if (x >= Main.WindowLeft + Main.BorderThickness.Left && x <= Main.WindowLeft + Main.Width - Main.BorderThickness.Right && y >= Main.WindowTop + Main.BorderThickness.Top && y <= Main.WindowTop + Main.Height - Main.BorderThickness.Bottom)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Works like IsNotOnWindow, but narrows the box by fixed extra insets on every side, so
        /// only the lower region that holds the per-application actions counts as inside.
        /// </summary>
        public bool IsNotOnCurrentApplicationActionInfos()
        {
            var x = (int) (X/ GlobalVariable.ProportionX);
            var y = (int)(Y / GlobalVariable.ProportionY);
            if (x >= Main.WindowLeft + Main.BorderThickness.Left + 24 && x <= Main.WindowLeft + Main.Width - Main.BorderThickness.Right - 12  && y >= Main.WindowTop + Main.BorderThickness.Top + 342 && y <= Main.WindowTop + Main.Height - Main.BorderThickness.Bottom - 14 )
            {
                return false;
            }
            return true;
        }

        protected override void OnViewLoaded()
        {
            // The native handle exists only once the view is loaded, so all interop setup happens
            // here and is skipped when View is null.
            base.OnViewLoaded();
            if (View != null)
            {
                const int GWL_EXSTYLE = -20;
                const int WS_EX_NOACTIVATE = 0x08000000;
                var hwd = new WindowInteropHelper((Window)View);
                Main.MainHandle = hwd.Handle;
                // The window is made topmost before its extended style is changed, so it stays
                // above other windows while the style is being updated.
                User32.SetTopomost(Main.MainHandle);
                // The existing extended style is read first and WS_EX_NOACTIVATE is ORed in, so
                // the other style bits are kept; with this style, clicking the window does not
                // take the foreground from the application the user is working in.
                var style = User32.GetWindowLong(Main.MainHandle, GWL_EXSTYLE);
                User32.SetWindowLong(Main.MainHandle, GWL_EXSTYLE, new IntPtr(style | WS_EX_NOACTIVATE));
                var source = HwndSource.FromHwnd(hwd.Handle);
                // The first hook answers WM_COPYDATA requests sent to this window by other
                // processes.
                source.AddHook(OnWndProc);
                
                // SetClipboardViewer returns the next window in the clipboard viewer chain. That
                // handle is kept in Main.ClipboardChanged so that clipboard messages can be passed
                // on down the chain.
                Main.ClipboardChanged = User32.SetClipboardViewer(hwd.Handle);
                source.AddHook(OnClipboardWndProc);
            }
            
        }
        
        private IntPtr OnWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_COPYDATA = 0x004A;
            if (msg == WM_COPYDATA)
            {
                try
                {
                    var type = typeof(COPYDATASTRUCT);
                    // For WM_COPYDATA, lParam points to a COPYDATASTRUCT owned by the sender, so
                    // it is copied out with PtrToStructure while the message is being handled.
                    var cds = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, type);
                    Console.WriteLine(cds.lpData);
                    // Only the exact text "ShowMainWindow" has an effect, and it opens the window
                    // at the centre of the primary screen; any other payload is written to the
                    // console and otherwise ignored.
                    if ("ShowMainWindow".Equals(cds.lpData))
                    {
                        ShowMainWindow(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width/2, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height/2, false);
                    }

                }
                catch (Exception e)
                {
                    // Failures are logged rather than thrown, so a bad payload cannot break the
                    // window's message loop.
                    LogUtil.Logger.Error(e.Message,e);
                }
            }
            // handled is left false, so WPF and any later hooks still see every message, including
            // WM_COPYDATA.
            return IntPtr.Zero;
        }
        
        private IntPtr OnClipboardWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_DRAWCLIPBOARD = 0x0308;
            const int WM_CHANGECBCHAIN = 0x030D;
            switch (msg)
            {
                // A viewer is leaving the chain. If it is our direct successor (wParam), we link
                // to the window after it (lParam); otherwise the notice is forwarded so that later
                // viewers can relink themselves.
                case WM_CHANGECBCHAIN:
                    if (wParam == Main.ClipboardChanged)
                    {
                        Main.ClipboardChanged = lParam;
                    }
                    else
                    {
                        User32.SendMessage(Main.ClipboardChanged,msg, wParam.ToInt32(), lParam.ToInt32());
                    }
                    break;
                case WM_DRAWCLIPBOARD:
                    // The change notice is forwarded to the next viewer before the data is read,
                    // so the rest of the chain is still notified even if reading the clipboard
                    // fails.
                    User32.SendMessage(Main.ClipboardChanged,msg,wParam.ToInt32(), lParam.ToInt32());
                    // The checks run in sequence and each one that matches overwrites Type and
                    // Data, so the last matching format wins. For example, content that is both
                    // text and a file list is stored as File, and audio outranks everything. When
                    // no format matches, an empty ClipboardInfo is still recorded.
                    var clipboardInfo = new ClipboardInfo();
                    if (Clipboard.ContainsText())
                    {
                        clipboardInfo.Type = ClipboardType.Text;
                        clipboardInfo.Data = ClipboardUtil.GetClipboardText(3,50);
                    }
                    if (Clipboard.ContainsImage())
                    {
                        clipboardInfo.Type = ClipboardType.Img;
                        clipboardInfo.Data = ClipboardUtil.GetClipboardImage(3, 50);
                    }
                    if (Clipboard.ContainsFileDropList())
                    {
                        clipboardInfo.Type = ClipboardType.File;
                        clipboardInfo.Data = ClipboardUtil.GetClipboardFileDropList(3,50);
                    }

                    if (Clipboard.ContainsAudio())
                    {
                        clipboardInfo.Type = ClipboardType.Audio;
                        clipboardInfo.Data = ClipboardUtil.GetClipboardAudioStream(3, 50);
                    }
                    GlobalVariable.ClipboardInfos.Add(clipboardInfo);
                    // The history is capped at ten entries: after the eleventh add, the entry
                    // returned by First() is removed, bringing the count back to ten.
                    if (GlobalVariable.ClipboardInfos.Count > 10)
                    {
                        GlobalVariable.ClipboardInfos.Remove(GlobalVariable.ClipboardInfos.First());
                    }

                    break;
                default: break;
            }

            return IntPtr.Zero;
        }
        private string GetLogPath()
        { 
            // Resolves to a Logs folder under the application's base directory, not under the
            // current working directory.
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
           return dir;
        }
        
       

        #region 窗口关闭
        
        /// <summary>
        /// Empties the create-action panels, then drops the action library, settings and expiration
        /// reminder view models. Each change is sent through the dispatcher so that bound
        /// collections and properties are changed on the UI thread.
        /// </summary>
        public void ClearCreateBasicActions()
        {
            Execute.Dispatcher.Send(() =>
            {
                Main.CreateBasicActions.Clear();
            });
            CloseActionLibrary();
            CloseSet();
            CloseExpirationReminder();
        }

        public void CloseActionLibrary()
        {
            Execute.Dispatcher.Send(() =>
            {
                ActionLibrary = null;
            });
        }

        public void CloseSet()
        {
            Execute.Dispatcher.Send(() =>
            {
                Set = null;
            });
        }

        public void CloseExpirationReminder()
        {
            Execute.Dispatcher.Send(() =>
            {
                ExpirationReminder = null;
            });
        }
        #endregion

        #region 是否该隐藏
        /// <summary>
        /// The window may hide only when it is not pinned topmost, neither the action library nor
        /// the settings view is open, and no create-action panel is showing. Any one of these
        /// conditions keeps it visible.
        /// </summary>
        public bool IsHideMainWindow()
        {
            if (Main.Topmost == false && ActionLibrary == null && Set == null && Main.CreateBasicActions.Count <= 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// A single message can carry several keys, and each is handled in turn; unknown keys are
        /// ignored. Values are cast to the type expected for their key, so a value of the wrong
        /// type throws, except in the AddAction, UpdateAction and ActionMenuCmd cases, which catch
        /// the error or test the type first.
        /// </summary>
        public void Handle(Dictionary<string, object> message)
        {
            foreach (var item in message)
            {
                switch (item.Key)
                {
                    case "ShowError":
                        CommonUtil.ShowError(item.Value.ToString());
                        break;
                    case "ShowCreateBasicAction":
                        Main.CreateBasicActions.Add((CreateBasicActionViewModel)item.Value);
                        break;
                    case nameof(Drop):
                        Drop((IDropInfo)item.Value);
                        break;
                    case "CloseCreateBasicAction":
                        Main.CreateBasicActions.Remove((CreateBasicActionViewModel)item.Value);
                        break;
                    case nameof(AddAction):
                        try
                        {
                            // The value is a tuple of a slot id and the library action to install.
                            // A default slot is preferred; a per-application slot is used only
                            // when no default slot matches.
                            var pair = ((string, ActionLibraryInfo))(item.Value);
                            var action = GetActionInfo(Main.DefaultActionInfos, pair.Item1);
                            if (action == null)
                            {
                                action = GetActionInfo(Main.CurrentApplicationActionInfos, pair.Item1);
                                // When the target slot is on another per-application page, that
                                // page's tab is selected first so the user sees where the action
                                // lands. Tabs are numbered from 1: with action.Page = 3, only the
                                // third tab is marked selected and SubPage becomes 3.
                                if (action != null && action.Page != Main.SubPage)
                                {
                                    var j = 1;
                                    foreach (var actionInfo in Main.CurrentApplicationActionInfos)
                                    {
                                        actionInfo.IsSelected = action.Page == j;
                                        if (actionInfo.IsSelected)
                                        {
                                            Main.SubPage = j;
                                        }
                                        j++;
                                    }
                                }
                            }
                            if (action == null)
                            {
                                pair.Item2.IsWait = false;
                                CommonUtil.ShowError(LanguageKey.TheCurrentPositionCannotBeAdded);
                                // This return leaves Handle entirely, so any keys after AddAction
                                // in the same message are not processed. IsWait is cleared first
                                // so the library item does not stay in its waiting state.
                                return;
                            }
                            AddAction(pair.Item2, action);
                        }
                        catch (Exception e)
                        {
                            LogUtil.Logger.Error(e.Message,e);
                        }
                        break;
                    case nameof(RefreshAction):
                        RefreshAction(item.Value?.ToString());
                        break;
                    case nameof(UpdateAction):
                        if (item.Value is MainActionInfo actionInfo1)
                        {
                            UpdateAction(actionInfo1);
                        }else if (item.Value is string id)
                        {
                            UpdateAction(id);
                        }
                        break;
                    case "ActionLibraryClosed":
                        ActionLibrary = null;
                        break;
                    case "SetClosed":
                        Set = null;
                        break;
                    case "ExpirationReminderClosed":
                        ExpirationReminder = null;
                        break;
                    case "ClearActionInfo":
                        Main.ActionInfo = null;
                        break;
                    case nameof(ActionMenuCmd):
                        if (item.Value is MainActionContextMenuInfo ctx)
                        {
                            this.ActionMenuCmd(ctx);
                        }
                        break;
                    case nameof(SetActionStatusNone):
                        this.SetActionStatusNone(item.Value?.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Default pages are searched before per-application pages. Within them, tabs and actions
        /// are searched in order and the first match is returned. Without an id, it returns the
        /// first idle slot (Status None) that is empty, with neither an icon nor a title. With no
        /// match, it returns null.
        /// </summary>
        private MainActionInfo GetActionInfo(BindableCollection<MainTabActionInfo> actions, string id = null)
        {
            MainActionInfo actionInfo = null;
            if (string.IsNullOrEmpty(id))
            {
                foreach (var item in actions)
                {
                    actionInfo = item.Actions.FirstOrDefault(m => m.Status == ActionStatus.None && string.IsNullOrEmpty(m.Icon) && string.IsNullOrEmpty(m.Title));
                    if (actionInfo != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                foreach (var item in actions)
                {
                    actionInfo = item.Actions.FirstOrDefault(m => m.Id == id);
                    if (actionInfo != null)
                    {
                        break;
                    }
                }
            }
            return actionInfo;
        }
        private void AddAction(ActionLibraryInfo item, MainActionInfo action)
        {
            // The action's library URL, built from the service base URL and the action id, is put
            // on the clipboard before the download starts.
            ClipboardUtil.SetDataObject(ActionLibraryService.Url + $"/v1/actions/{item.Id}", true, 3, 100);
            Main.ActionInfo = null;
            // The download, database write and possible hotkey dialog run on a background task, so
            // Handle returns at once; the slot shows progress through its Status.
            Task.Run(() =>
            {
                DownloadAction(action, item.Id);
            });
        }

        /// <summary>
        /// Copies the display fields from an already-built MainActionInfo onto the visible slot
        /// with the same id, then clears the slot's busy status. Nothing is read from the database,
        /// and an unknown id is ignored.
        /// </summary>
        public void UpdateAction(MainActionInfo item)
        {
            var action = GetActionInfo(Main.DefaultActionInfos, item.Id);
            if (action == null)
            {
                action = GetActionInfo(Main.CurrentApplicationActionInfos, item.Id);
            }
            if (action == null)
            {
                return;
            }
            action.Title = item.Title;
            action.Icon = item.Icon;
            action.Tip = item.Tip;
            action.Category = item.Category;
            action.Status = ActionStatus.None;
        }

        /// <summary>
        /// Same as the overload above, but the fields are reloaded from the SQLite record with this
        /// id. An id that matches no visible slot returns before the database is touched.
        /// </summary>
        public void UpdateAction(string id)
        {
            var action = GetActionInfo(Main.DefaultActionInfos, id);
            if (action == null)
            {
                action = GetActionInfo(Main.CurrentApplicationActionInfos, id);
            }
            if (action == null)
            {
                return;
            }
            var helper = new ActionInfoSqliteHelper();
            var actionInfo = helper.GetActionById(id);
            action.Title = actionInfo.Title;
            action.Icon = actionInfo.Icon;
            action.Tip = actionInfo.Tip;
            action.Category = actionInfo.Category;
            action.Status = ActionStatus.None;
        }
        
        /// <summary>
        /// Clears a slot's busy status without changing its content. This is the only change made
        /// when a message reports that work on an action has ended.
        /// </summary>
        public void SetActionStatusNone(string id)
        {
            var action = GetActionInfo(Main.DefaultActionInfos, id);
            if (action == null)
            {
                action = GetActionInfo(Main.CurrentApplicationActionInfos, id);
            }
            if (action == null)
            {
                return;
            }
            action.Status = ActionStatus.None;
        }

        private bool DownloadAction(MainActionInfo action, string id)
        {
            try
            {
                // Status stays Adding for the whole download. The early return for a failed
                // request resets it to None, and so does a later UpdateAction or
                // SetActionStatusNone message.
                action.Status = ActionStatus.Adding;
                GetActionResp resp;
                // Responses are cached as JSON per id, so adding the same library action again
                // skips the network call. Only a response with Code 200 is cached.
                if (GlobalVariable.ActionLibraryDetailInfos.ContainsKey(id))
                {
                    resp = GlobalVariable.ActionLibraryDetailInfos[id].JsonToObject<GetActionResp>();
                }
                else
                {
                    var service = ActionLibraryService.GetInstance();
                    resp = service.GetAction(id);
                    if (resp.Code != 200)
                    {
                        action.Status = ActionStatus.None;
                        Execute.OnUIThreadSync(() =>
                        {
                            CommonUtil.ShowError(LanguageKey.DownloadCurrentActionFailed);
                        });
                        return false;
                    }
                    GlobalVariable.ActionLibraryDetailInfos.TryAdd(id, resp.ObjectToJson());
                }
                var helper = new ActionInfoSqliteHelper();
                var hotkey = resp.Data.Hotkey;
                var config = new ConfigSqliteHelper().GetConfigByKey(ConfigKey.MainWindowHotkey);
                // Because && binds tighter than ||, the dialog appears when the downloaded hotkey
                // is non-empty and already used by a stored action, or when it equals the hotkey
                // configured for the main window. Confirming the dialog keeps the hotkey the user
                // chose; cancelling stores no hotkey.
                if (!string.IsNullOrEmpty(resp.Data.Hotkey) && helper.ReadFullTable().FirstOrDefault(m => m.Hotkey == resp.Data.Hotkey) != null || config != null && config.Value == hotkey)
                {
                    var hotkeyViewModel = new SetActionHotkeyViewModel(action.Id, resp.Data.Title, hotkey);
                    hotkey = Equals(true, ShowDialog(hotkeyViewModel)) ? hotkeyViewModel.ActionHotKey : null;
                }
                // The database row already exists for the slot's own id, and it is overwritten in
                // place. The slot keeps its id and position and takes on the downloaded content.
                var actionInfo = helper.GetActionById(action.Id);
                actionInfo.Title = resp.Data.Title;
                var data = FileUtil.DownloadFile(resp.Data.Icon);
                // The icon is stored as Base64 when the download succeeds; otherwise the original
                // icon URL is stored as it is.
                actionInfo.Icon = data == null ? resp.Data.Icon : Convert.ToBase64String(data);
                actionInfo.Tip = resp.Data.Tip;
                actionInfo.Category = resp.Data.Category;
                actionInfo.Hotkey = hotkey;
                actionInfo.Variables = resp.Data.Variables.ObjectToJson();
                actionInfo.Json = resp.Data.Actions.ObjectToJson();
                // Update returns the number of rows it changed, so 0 means nothing was written. In
                // that case the visible slot is left unchanged.
                if (helper.Update(actionInfo, false) == 0)
                {
                    Execute.OnUIThreadSync(() =>
                    {
                        CommonUtil.ShowError(LanguageKey.AddCurrentActionFailed);
                    });
                    return false;
                }
                action.Title = actionInfo.Title;
                action.Icon = actionInfo.Icon;
                action.Tip = actionInfo.Tip;
                action.Category = actionInfo.Category;
                var pairs = new Dictionary<string, object>();
                // The hotkey is split into key codes on the full-width plus sign '＋', and the
                // result is published with the action id through the login view model's token.
                pairs.Add("ListenerActionTriggered", (actionInfo.Id, actionInfo.Hotkey.ToKeyCodes('＋')));
                EventAggregator.Publish(pairs, EventAggregatorToken.LoginViewModelToken);
                return true;
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(e.Message,e);
                base.Notifier.ShowError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Reloads the badge and attached menu for one slot from its stored state information.
        /// Slots with no state record are left as they are, and AttachMenu is updated even when the
        /// record has no Logo.
        /// </summary>
        public void RefreshAction(string id)
        {
            var action = GetActionInfo(Main.DefaultActionInfos, id);
            if (action == null)
            {
                action = GetActionInfo(Main.CurrentApplicationActionInfos, id);
            }

            if (action == null)
            {
                return;
            }
            var helper = new ActionInfoSqliteHelper();
            var stateAccessInfo = helper.GetStateAccessInfo(id);
            if (stateAccessInfo != null)
            {
                if (stateAccessInfo.Logo != null)
                {
                    // The badge is shown only when the logo text is non-empty. Empty colours fall
                    // back to "Transparent", so no background or text colour is drawn.
                    action.ShowBadge = !string.IsNullOrEmpty(stateAccessInfo.Logo.Text);
                    action.LogoText = stateAccessInfo.Logo.Text;
                    action.LogoColor = string.IsNullOrEmpty(stateAccessInfo.Logo.Color) ? "Transparent" : stateAccessInfo.Logo.Color;
                    action.LogoFontColor = string.IsNullOrEmpty(stateAccessInfo.Logo.FontColor) ? "Transparent" : stateAccessInfo.Logo.FontColor;
                    // The "url:" prefix is removed from the logo icon, and the icon is shown only
                    // when something is left; a null icon stays null and is hidden.
                    action.LogoIcon = stateAccessInfo.Logo.Icon?.Replace("url:", "");
                    action.IsShowLogoIcon = !string.IsNullOrEmpty(action.LogoIcon);
                }
                action.AttachMenu = stateAccessInfo.AttachMenu;
            }
        }

        #region 实现IDropTarget接口

        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            // A highlight and a Move effect are offered only when there is dragged data and an
            // item under the cursor, so dropping into empty space shows no target.
            if (dropInfo.Data != null && dropInfo.TargetItem != null)
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
                dropInfo.Effects = DragDropEffects.Move;
            }
        }
        
        /// <summary>
        /// The explicit interface member forwards to the private Drop, which the "Drop" message in
        /// Handle also calls.
        /// </summary>
        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            this.Drop(dropInfo);
        }

        private void Drop(IDropInfo dropInfo)
        {
            if (dropInfo.Data is MainActionInfo sourceItem)
            {
                var targetItem = dropInfo.TargetItem as MainActionInfo;
                var dao = new ActionInfoSqliteHelper();
                // Both slots must pass IsCanEdit before anything is written; otherwise the drop
                // changes nothing.
                if (IsCanEdit(sourceItem) && IsCanEdit(targetItem))
                {
                    // A JSON round-trip takes snapshots of both slots, so their original id,
                    // process name, page and index are still available after the database records
                    // are changed.
                    var sItem = sourceItem.ObjectToJson().JsonToObject<MainActionInfo>();
                    var tItem = targetItem.ObjectToJson().JsonToObject<MainActionInfo>();
                    var sActionInfo = dao.GetActionById(sourceItem.Id);
                    var tActionInfo = dao.GetActionById(tItem.Id);
                    // The two database records swap positions: the source record moves to the
                    // target's id and slot, and the target record moves to the source's. For
                    // example, actions A at page 1, index 0 and B at page 2, index 4 end up with
                    // A's content at page 2, index 4 and B's content at page 1, index 0.
                    sActionInfo.Id = tItem.Id;
                    sActionInfo.ProcessName = tItem.ProcessName;
                    sActionInfo.Page = tItem.Page;
                    sActionInfo.Index = tItem.Index;
                    tActionInfo.Id = sItem.Id;
                    tActionInfo.ProcessName = sItem.ProcessName;
                    tActionInfo.Page = sItem.Page;
                    tActionInfo.Index = sItem.Index;
                    // The second update runs only if the first one succeeded, and the visible
                    // slots change only when both writes report a changed row.
                    if (dao.Update(sActionInfo, false) != 0 && dao.Update(tActionInfo, false) != 0)
                    {
                        // Each visible slot keeps its own position values but takes the other
                        // record's title, icon, tip and category, so the content appears to move
                        // while the slots stay where they are.
                        sourceItem.ProcessName = tActionInfo.ProcessName;
                        sourceItem.Title = tActionInfo.Title;
                        sourceItem.Icon = tActionInfo.Icon;
                        sourceItem.Tip = tActionInfo.Tip;
                        sourceItem.Category = tActionInfo.Category;
                        sourceItem.Page = tActionInfo.Page;
                        sourceItem.Index = tActionInfo.Index;
                        targetItem.ProcessName = sActionInfo.ProcessName;
                        targetItem.Title = sActionInfo.Title;
                        targetItem.Icon = sActionInfo.Icon;
                        targetItem.Tip = sActionInfo.Tip;
                        targetItem.Category = sActionInfo.Category;
                        targetItem.Page = sActionInfo.Page;
                        targetItem.Index = sActionInfo.Index;
                    }
                }
            }else if (dropInfo.Data is ActionLibraryInfo item)
            {
                Task.Run(() =>
                {
                    
                });
            }
           
        }

        #endregion
        
    }
}
