/*
 * Handles the context-menu commands for action slots in the main window and loads actions from the
 * local SQLite store into the shared view collections. Delete and paste write the changed row
 * through ActionInfoSqliteHelper first, and change the bound MainActionInfo only after the update
 * reports a row. Delete and hotkey changes then publish a "ListenerActionTriggered" entry through
 * the event aggregator. Paste takes either an action held in Main.ActionInfo or an action-library
 * link from the clipboard, and downloads the linked action on a worker thread.
 * GetCurrentUserActions runs, under a lock, the rewrite of stored built-in JSON in UpdateAction
 * and a rebuild of a table judged too small. It then fills Main.AllActions and
 * Main.DefaultActionInfos in that order.
 */
namespace EfficiencyTool.ViewModels.Windows
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows;
    using Common.Enums;
    using Common.Extends;
    using Common.Helpers;
    using Common.Models;
    using Common.Models.Constants;
    using Common.Models.DataStructures;
    using Common.Models.DBs;
    using Common.Models.Variables;
    using Common.Utils;
    using Control.Extends;
    using Factories;
    using GongSolutions.Wpf.DragDrop;
    using Models.Windows;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Quicker.Server.Services;
    using Stylet;
    using Views.Windows;
    using WindowsInput.Events;

    /// <summary>
    ///     MainWindowViewModel
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<String, Object>>, IDropTarget
    {
        /// <summary>
        /// Clears one slot after an edit check and a Yes from the confirmation box, whose text has
        /// its XXX placeholder replaced by the slot title. The row keeps its key and position but
        /// loses its content, and the view item is emptied to match.
        /// </summary>
        public void DeleteCmd(MainActionInfo item)
        {
            if (!IsCanEdit(item)) return;
            if (MessageBoxResult.Yes !=
                ShowMessageBox(LanguageUtil.GetValue(LanguageKey.DeleteShortcutAction).Replace("XXX", item.Title),
                    "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
                return;

            // Only identity and position are set, so the update writes default values for title,
            // icon, JSON and the rest, leaving an empty slot at the same page and index.
            var dbActionInfo = new ActionInfo
            {
                Id = item.Id,
                ProcessName = item.ProcessName,
                Page = item.Page,
                Index = item.Index
            };

            // An update touching zero rows means nothing was stored, so the view item is left
            // unchanged and still matches the database.
            if (new ActionInfoSqliteHelper().Update(dbActionInfo, false) == 0)
            {
                Notifier.ShowError(LanguageKey.OperationFail);
                return;
            }

            item.Title = null;
            item.Icon = null;
            item.Tip = null;
            item.Status = ActionStatus.None;
            // The published entry pairs the slot id with an empty key list, so the handler behind
            // LoginViewModelToken receives no keys for this action.
            var dic = new Dictionary<String, Object>
            {
                {
                    "ListenerActionTriggered",
                    new System.ValueTuple<String, List<KeyCode>>(item.Id, new List<KeyCode>())
                }
            };
            EventAggregator.Publish(dic, EventAggregatorToken.LoginViewModelToken);
        }

        /// <summary>
        /// Fills the target slot from one of two sources, checked in order: an action held in
        /// Main.ActionInfo by an earlier copy or cut, or else clipboard text containing an
        /// action-library link. With neither, the RightOperationPaste error is shown.
        /// </summary>
        public void PasteCmd(MainActionInfo item)
        {
            if (!IsCanEdit(item)) return;
            var clipTxt = ClipboardUtil.GetText();
            if (!String.IsNullOrEmpty(Main.ActionInfo))
            {
                var clipAction = JsonUtil.JsonToObject<MainActionInfo>(Main.ActionInfo);
                // The live view object is preferred over the deserialized copy. It is searched
                // first among the default actions, then among the current application's actions,
                // so a cut source can be blanked on screen further down.
                var sAction = GetActionInfo(Main.DefaultActionInfos, clipAction.Id);
                if (sAction == null)
                {
                    sAction = GetActionInfo(Main.CurrentApplicationActionInfos, clipAction.Id);
                }

                if (sAction == null)
                {
                    sAction = clipAction;
                }

                var actionHelper = new ActionInfoSqliteHelper();
                // Round-tripping the stored source row through JSON yields a separate ActionInfo,
                // so giving it the target's Id and position does not change the object
                // GetActionById returned.
                var sDbAction = JsonUtil.JsonToObject<ActionInfo>(JsonUtil.ObjectToJson(actionHelper.GetActionById(sAction.Id)));
                sDbAction.Id = item.Id;
                sDbAction.ProcessName = item.ProcessName;
                sDbAction.Page = item.Page;
                sDbAction.Index = item.Index;
                // The source's hotkey is not copied to the new slot.
                sDbAction.Hotkey = null;
                if (actionHelper.Update(sDbAction, false) == 0)
                {
                    Notifier.ShowError(LanguageKey.OperationFail);
                    return;
                }

                item.Title = sAction.Title;
                item.Icon = sAction.Icon;
                item.Tip = sAction.Tip;
                item.Category = sAction.Category;
                item.Status = ActionStatus.None;
                // A cut source (Shear status) is emptied the same way DeleteCmd empties a slot.
                // Its visible fields and the held Main.ActionInfo are cleared only when that
                // update succeeds, so a cut pastes once while a copy stays available for further
                // pastes.
                if (ActionStatus.Shear == sAction.Status)
                {
                    var dbActionInfo = new ActionInfo
                    {
                        Id = sAction.Id,
                        ProcessName = sAction.ProcessName,
                        Page = sAction.Page,
                        Index = sAction.Index
                    };

                    if (actionHelper.Update(dbActionInfo, false) > 0)
                    {
                        sAction.Title = null;
                        sAction.Icon = null;
                        sAction.Tip = null;
                        sAction.Category = default(ActionCategory);
                        Main.ActionInfo = null;
                    }
                }
            }
            else if (clipTxt.Contains(ActionLibraryService.Url + "/v1/actions/"))
            {
                // The link path runs off the UI thread because it downloads. Clipboard text ending
                // in /v1/actions/abc splits on that marker to the last segment abc, so the JSON is
                // fetched from the library's own /v1/actions/abc. The same segment is resolved by
                // GetActionFileByUrl for the download counter.
                Task.Run(() =>
                {
                    var downUrl = String.Concat(ActionLibraryService.Url, "/v1/actions/",
                        clipTxt.Split(new[] { "/v1/actions/" }, StringSplitOptions.RemoveEmptyEntries).Last());
                    var actoinUrl =
                        ActionLibraryService.GetActionFileByUrl(clipTxt.Split(new[] { "/v1/actions/" }, StringSplitOptions.RemoveEmptyEntries).Last());
                    String actionJson;
                    using (var webClient = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                    {
                        actionJson = webClient.DownloadString(downUrl);
                    }

                    // Only a response containing action_level is treated as an action description;
                    // anything else shows ReadFileFail.
                    if (actionJson.Contains("action_level"))
                    {
                        ActionInfo sActionInfo;
                        var actionHelper = new ActionInfoSqliteHelper();
                        var action = JsonUtil.JsonToObject<ActionWithSubActions>(actionJson);
                        var sDbAction = actionHelper.GetActionById(item.Id);
                        // Any hotkey on the target slot is unregistered and dropped before the
                        // slot is overwritten.
                        if (!String.IsNullOrEmpty(sDbAction.Hotkey))
                        {
                            ListenerHelper.RemoveListenKey(item.Id, false, false);
                            sDbAction.Hotkey = null;
                        }

                        sDbAction.ProcessName = item.ProcessName;
                        sDbAction.Page = item.Page;
                        sDbAction.Index = item.Index;

                        // Only single actions are accepted. Any action with sub-actions, and any
                        // single action other than Text or Image, shows the ShortActions error.
                        if (action.SubActions.Count == 0)
                        {
                            switch ((ActionType)action.ActionType)
                            {
                                // A text action stores the downloaded JSON unchanged as both the
                                // row's Json and the slot tip. The row gets a fixed icon name
                                // while the view item's icon is set to null, and the slot keeps
                                // its previous category.
                                case ActionType.Text:
                                    ActionLibraryService.UpdateDownloads(actoinUrl);
                                    sActionInfo = new ActionInfo
                                    {
                                        Id = sDbAction.Id,
                                        ProcessName = sDbAction.ProcessName,
                                        Page = sDbAction.Page,
                                        Index = sDbAction.Index,
                                        Category = sDbAction.Category,
                                        Title = action.ActionName,
                                        Icon = "TextGifIcon",
                                        Json = actionJson
                                    };

                                    if (actionHelper.Update(sActionInfo, false) > 0)
                                    {
                                        item.Title = action.ActionName;
                                        item.Icon = null;
                                        item.Tip = actionJson;
                                        item.Category = (ActionCategory)sActionInfo.Category;
                                        item.Status = ActionStatus.None;

                                        Main.ActionInfo = null;
                                    }

                                    return;
                                case ActionType.Image:
                                    // An image action with no image data returns without saving
                                    // anything and without a message.
                                    if (action.Parameters.ImageData != null)
                                    {
                                        ActionLibraryService.UpdateDownloads(actoinUrl);
                                        var imageUrl = "";
                                        var imageStr = action.Parameters.ImageData;
                                        // Data starting with http is downloaded to a file named
                                        // after the slot id, under AppFilePath or ImagePath
                                        // depending on IsUseDefaultAppDataPath, and that local
                                        // path becomes the icon.
                                        if (imageStr.StartsWith("http"))
                                        {
                                            var imagePath =
                                                Path.Combine(
                                                    GlobalVariable.IsUseDefaultAppDataPath
                                                        ? GlobalConstant.AppFilePath
                                                        : GlobalConstant.ImagePath,
                                                    $"{sDbAction.Id}.jpg");
                                            using (var webClient = new WebClient())
                                            {
                                                webClient.DownloadFile(imageStr, imagePath);
                                                imageUrl = imagePath;
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the data is taken as Base64. The JSON is
                                            // re-serialized with ImageData replaced by a reference
                                            // string built from the slot id, and that string
                                            // becomes the icon. The decoded bytes are written to
                                            // the same id-named file, which FileMode.Create
                                            // overwrites if it already exists.
                                            var imagestr = action.Parameters.ImageData;
                                            action.Parameters.ImageData =
                                                $"{sDbAction.Id}.jpg=4fCZcj31QaLzy-IdvF8ZWPQCshyi1SEXlDwlZzHavZA-";
                                            actionJson = JsonUtil.ObjectToJson(action);
                                            imageUrl = action.Parameters.ImageData;
                                            var imagePath =
                                                Path.Combine(
                                                    GlobalVariable.IsUseDefaultAppDataPath
                                                        ? GlobalConstant.AppFilePath
                                                        : GlobalConstant.ImagePath,
                                                    $"{sDbAction.Id}.jpg");
                                            var bytes = Convert.FromBase64String(imagestr);
                                            var dataLen = bytes.Length;
                                            var fileLen = dataLen; //原文件长度

                                            using (var infile = new FileStream(imagePath, FileMode.Create))
                                            {
                                                infile.Write(bytes, 0, fileLen);
                                                infile.Flush();
                                            }
                                        }

                                        // As with text, the slot keeps its category. Json holds
                                        // the re-serialized JSON for Base64 data, or the original
                                        // download for a URL.
                                        sActionInfo = new ActionInfo
                                        {
                                            Id = sDbAction.Id,
                                            ProcessName = sDbAction.ProcessName,
                                            Page = sDbAction.Page,
                                            Index = sDbAction.Index,
                                            Category = sDbAction.Category,
                                            Title = action.ActionName,
                                            Icon = imageUrl,
                                            Json = actionJson
                                        };

                                        if (actionHelper.Update(sActionInfo, false) > 0)
                                        {
                                            item.Title = action.ActionName;
                                            item.Icon = imageUrl;
                                            item.Tip = actionJson;
                                            item.Category = (ActionCategory)sActionInfo.Category;
                                            item.Status = ActionStatus.None;

                                            Main.ActionInfo = null;
                                        }
                                    }

                                    return;
                                default:
                                    Notifier.ShowError(LanguageKey.ShortActions);
                                    break;
                            }
                        }
                        else
                        {
                            Notifier.ShowError(LanguageKey.ShortActions);
                        }
                    }
                    else
                    {
                        Notifier.ShowError(LanguageKey.ReadFileFail);
                    }
                }).ContinueWith(task =>
                {
                    // Exceptions inside the task, such as a failed download, malformed Base64 or a
                    // file write error, surface only here, as the OperationFail message.
                    if (task.IsFaulted)
                    {
                        Notifier.ShowError(LanguageKey.OperationFail);
                    }
                });
            }
            else
            {
                Notifier.ShowError(LanguageKey.RightOperationPaste);
            }
        }

        /// <summary>
        /// Delegates to CreateAction with the Base category and no action type; the commands below
        /// differ only in the category and action type they pass.
        /// </summary>
        public void CreateBaseActionCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base);
        }

        public void RunProgramCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.Application);
        }

        public void OpenFileCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.File);
        }

        public void OpenFolderCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.Folder);
        }

        public void OpenURLCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.Web);
        }

        public void SendTextCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.SendText);
        }

        /// <summary>
        /// Editing passes the slot's stored category rather than a fixed one, and no action type.
        /// </summary>
        public void EditCmd(MainActionInfo item)
        {
            CreateAction(item, item.Category);
        }

        public void SimulateKeysCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.SimulateKeys);
        }

        public void RunCmd(MainActionInfo item)
        {
            CreateAction(item, ActionCategory.Base, ActionType.Plugin);
        }

        public void CreateConstituteActionCmd(MainActionInfo item)
        {
            // Passes the Contextual category, unlike the other creation commands, which pass Base.
            CreateAction(item, ActionCategory.Contextual);
        }

        /// <summary>
        ///     从操作库寻找
        /// </summary>
        /// <param name="item"></param>
        public void FindFromActionLibraryCmd(MainActionInfo item)
        {
            AsynSend("Tool_Function", "Action_Library", "option");
            // Only one library window is kept. The first call creates and shows it for this slot,
            // and later calls retarget the open window to the new slot id and bring it to the
            // front.
            if (ActionLibrary == null)
            {
                ActionLibrary = new ActionLibraryViewModel(item.Id);
                ShowWindow(ActionLibrary);
            }
            else
            {
                ActionLibrary.ActionLibrary.Id = item.Id;
                ActionLibrary.SetForegroundWindow();
            }
        }

        /// <summary>
        ///     上传操作参数到操作库
        ///     窗口交互
        /// </summary>
        /// <param name="item"></param>
        public void UploadActionCmd(MainActionInfo item)
        {
            // The upload window opens only for a slot with both an icon and a title; other slots
            // are ignored without a message.
            if (!String.IsNullOrEmpty(item.Icon) && !String.IsNullOrEmpty(item.Title))
                ShowWindow(new EditActionViewModel(item));
        }

        /// <summary>
        ///     设置操作热键
        /// </summary>
        /// <param name="item"></param>
        public void SetActionHotkeyCmd(MainActionInfo item)
        {
            const Boolean isTrue = true;
            // The dialog is prefilled with the slot's current hotkey, or null when the row is
            // missing.
            var vm = new SetActionHotkeyViewModel(item.Id, item.Title,
                new ActionInfoSqliteHelper().GetActionById(item.Id)?.Hotkey);
            // Anything other than a true dialog result leaves the hotkey unchanged.
            if (ShowDialog(vm) != isTrue) return;

            var actionHelper = new ActionInfoSqliteHelper();
            // The row is read again after the dialog closes; if it is gone, nothing is saved or
            // published.
            var sActionInfo = actionHelper.GetActionById(item.Id);
            if (sActionInfo == null) return;
            sActionInfo.Hotkey = vm.ActionHotKey;
            actionHelper.Update(sActionInfo, false);
            // The new hotkey string is split on the full-width plus sign into key codes, which are
            // published with the id for the handler behind LoginViewModelToken.
            var dic = new Dictionary<String, Object>
            {
                {
                    "ListenerActionTriggered",
                    new System.ValueTuple<String, List<KeyCode>>(sActionInfo.Id, sActionInfo.Hotkey.ToKeyCodes('＋'))
                }
            };
            EventAggregator.Publish(dic, EventAggregatorToken.LoginViewModelToken);
        }

        /// <summary>
        ///     获取 资源库里用户的数据
        /// </summary>
        public void GetCurrentUserActions()
        {
            // The lock keeps callers sharing UserActionsLock from running these steps together,
            // since the steps delete and insert rows and clear shared collections.
            lock (UserActionsLock)
            {
                // UpdateAction runs first so the rows read below already carry the rewritten
                // built-in JSON.
                UpdateAction();
                var actionHelper = new ActionInfoSqliteHelper();
                var dbActionInfos = actionHelper.ReadFullTable();
                // A table with fewer than 48 rows is treated like a damaged one. Its rows are
                // deleted and the table is read again, which leads to the rebuild below when it is
                // then empty.
                if (dbActionInfos.Count < 48)
                {
                    actionHelper.DeleteActions(dbActionInfos);
                    dbActionInfos = actionHelper.ReadFullTable();
                }

                //如果为空表示读取失败，数据库可能被用户破坏，进行重建
                if (dbActionInfos.Count == 0)
                {
                    // Worker accounts get their default actions replaced by a fresh default2 set.
                    // Other users get InitActionInfos, then either a fresh default2 set or copies
                    // of existing not-logged-in default2 rows.
                    if (GlobalVariable.UserType == UserType.Worker)
                    {
                        DeleteDefaultActions(actionHelper);
                        InitData("default2", actionHelper);
                    }
                    else
                    {
                        InitActionInfos(actionHelper);

                        var list = actionHelper.GetNotLoginActionsByProcessName("default2");
                        if (list.Count == 0)
                        {
                            InitData("default2", actionHelper);
                        }
                        else
                        {
                            foreach (var item in list)
                            {
                                // Each copy gets a new GUID as its Id but keeps process name,
                                // category, icon, JSON, variables, title, page and index; hotkey
                                // and tip are not copied.
                                var id = Guid.NewGuid();
                                var childId = id.ToString();
                                actionHelper.Insert(new ActionInfo
                                {
                                    Id = childId,
                                    ProcessName = item.ProcessName,
                                    Category = item.Category,
                                    Icon = item.Icon,
                                    Json = item.Json,
                                    Variables = item.Variables,
                                    Title = item.Title,
                                    Page = item.Page,
                                    Index = item.Index
                                }, false);
                            }
                        }
                    }


                    dbActionInfos = actionHelper.ReadFullTable();
                }

                // GetActions must run before GetDefaultActions, which reads its default1 entry out
                // of Main.AllActions.
                GetActions();
                GetDefaultActions();
            }
        }

        /// <summary>
        /// Rebuilds Main.AllActions from the database. Rows are grouped by process name, and each
        /// group becomes a list of pages, each holding that page's actions in Index order.
        /// </summary>
        private void GetActions()
        {
            var actionHelper = new ActionInfoSqliteHelper();
            actionHelper.RefreshCache();
            var dbActionInfos = actionHelper.ReadFullTable();
            //获取所有软件的操作
            Main.AllActions.Clear();
            foreach (var id in dbActionInfos
                .Select(m => m.ProcessName)
                .Distinct()
                .ToList())
            {
                var actionInfos = dbActionInfos.Where(m => m.ProcessName == id).ToList();
                // The page count uses integer division of the group size by PageSize. With 50 rows
                // and a PageSize of 24 it is 2, so pages 1 and 2 are built and rows whose Page is
                // above 2 are not loaded.
                var tabPageCnt = actionInfos.Count / Main.PageSize;
                var mainTabActionInfos = new List<MainTabActionInfo>();
                for (var pageIndex = 1; pageIndex <= tabPageCnt; pageIndex++)
                {
                    var mainTabActions = actionInfos.Where(m => m.Page == pageIndex).OrderBy(m => m.Index).ToList();
                    var mainTabActionInfo = new MainTabActionInfo();
                    //解析
                    var mainActionInfos = new List<MainActionInfo>();
                    foreach (var mainTabAction in mainTabActions)
                    {
                        mainActionInfos.Add(new MainActionInfo
                        {
                            Id = mainTabAction.Id,
                            ProcessName = mainTabAction.ProcessName,
                            Title = mainTabAction.Title,
                            Icon = mainTabAction.Icon,
                            Tip = mainTabAction.Tip,
                            Category = mainTabAction.Category,
                            Page = mainTabAction.Page,
                            Index = mainTabAction.Index
                        });
                    }

                    mainTabActionInfo.Actions.AddRange(mainActionInfos);
                    mainTabActionInfos.Add(mainTabActionInfo);
                }

                // The first page of each process is marked selected. Process names are distinct
                // after the Clear above, so TryAdd adds every group.
                if (mainTabActionInfos.Count > 0) mainTabActionInfos.First().IsSelected = true;
                Main.AllActions.TryAdd(id, mainTabActionInfos);
            }
        }

        /// <summary>
        /// Fills Main.DefaultActionInfos with the pages stored under default1 and refreshes each of
        /// their actions by id. Without a default1 entry the list stays empty and
        /// IsFirstShowMainWindow is set to true instead.
        /// </summary>
        private void GetDefaultActions()
        {
            Main.DefaultActionInfos.Clear();
            if (!Main.AllActions.ContainsKey("default1"))
            {
                GlobalVariable.IsFirstShowMainWindow = true;
                return;
            }

            Main.DefaultActionInfos.AddRange(Main.AllActions["default1"]);
            foreach (var item in Main.DefaultActionInfos)
            {
                foreach (var action in item.Actions) RefreshAction(action.Id);
            }
        }

        /// <summary>
        /// Copies out the bundled images, then checks every row, read without filtering by user
        /// name, for older built-in JSON and rewrites matches in place.
        /// </summary>
        public void UpdateAction()
        {
            var appImages = GlobalConstant.AppFilePath + "\\Images";
            // The bundled Resources/Images folder is copied into AppFilePath only when the Images
            // folder there is missing, but into the user's Pictures folder on every call.
            if (!Directory.Exists(appImages))
            {
                FileUtil.CopyFolder(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images", appImages, true);
            }

            FileUtil.CopyFolder(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images", 
                Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), true);
            var actionHelper = new ActionInfoSqliteHelper();
            var dbActionInfos = actionHelper.ReadFullTableNotUserName();
            foreach (var action in dbActionInfos)
            {
                // Each built-in Constitute action is matched by exact title and by substrings of
                // its stored JSON, which must have exactly one space after the colon. A match,
                // such as a Screenshot action whose JSON lacks DelayTimeBeforeScreenshot, gets its
                // Json and Variables replaced with the matching DefaultCategory template.
                if (action.Category == ActionCategory.Constitute)
                {
                    if (string.Equals(action.Title, "Screenshot") &&
                        action.Json.Contains("\"action_type\": \"Screenshot\"") &&
                        !action.Json.Contains("DelayTimeBeforeScreenshot"))
                    {
                        action.Json = DefaultCategory.ScreenshotItem.Json;
                        action.Variables = DefaultCategory.ScreenshotItem.Variables;
                        actionHelper.Update(action, false);
                    }
                    else if (string.Equals(action.Title, "Pushpin") &&
                             action.Json.Contains("\"action_type\": \"GetWindowInfo\"") &&
                             !action.Json.Contains("TargetWindow"))
                    {
                        action.Json = DefaultCategory.PushpinItem.Json;
                        action.Variables = DefaultCategory.PushpinItem.Variables;
                        actionHelper.Update(action, false);
                    }
                    else if (string.Equals(action.Title, "QR Code") &&
                             action.Json.Contains("\"action_type\": \"UserSelection\"") &&
                             action.Json.Contains("WindowInfo"))
                    {
                        // Unlike Screenshot and Pushpin, QR Code and Shutdown rows count as old
                        // when their JSON contains WindowInfo, not when it lacks a newer key.
                        action.Json = DefaultCategory.BarCodeItem.Json;
                        action.Variables = DefaultCategory.BarCodeItem.Variables;
                        actionHelper.Update(action, false);
                    }
                    else if (string.Equals(action.Title, "Shutdown") &&
                             action.Json.Contains("\"action_type\": \"UserInput\"") &&
                             action.Json.Contains("WindowInfo"))
                    {
                        action.Json = DefaultCategory.ShutdownItem.Json;
                        action.Variables = DefaultCategory.ShutdownItem.Variables;
                        actionHelper.Update(action, false);
                    }
                    else if (string.Equals(action.Title, "Cancel Shutdown") &&
                             action.Json.Contains("\"action_type\": \"RunCmd\""))
                    {
                        // Cancel Shutdown is matched on its title and a RunCmd step alone.
                        action.Json = DefaultCategory.CancelShutdownItem.Json;
                        action.Variables = DefaultCategory.CancelShutdownItem.Variables;
                        actionHelper.Update(action, false);
                    }
                }
                else if (action.Category == ActionCategory.Base &&
                         action.Json?.Contains("\"action_type\": \"RunCmd\"") == true)
                {
                    // Every Base action whose JSON has a RunCmd step is rebuilt on each call. The
                    // first entry's first input value is the media source, and an optional second
                    // value equal to the string True sets the keep flag. For example, input values
                    // src and True give GetRunScript(src, true), while a single input gives
                    // GetRunScript(src, false); its one result replaces the whole JSON array.
                    var jArray = JArray.Parse(action.Json);
                    var mediaSource = jArray[0]["input_variables"][0]["value"]?.ToString();
                    var keepMute = jArray[0]["input_variables"].Count() > 1
                        ? jArray[0]["input_variables"][1]["value"].ToString()
                        : "";
                    var changSoundActionList = new List<ActionList>();
                    var isKeep = false;
                    if (string.Equals("True", keepMute)) isKeep = true;
                    changSoundActionList.Add(GetRunScript(mediaSource, isKeep));
                    action.Json = JsonUtil.ObjectToJson(changSoundActionList);
                    actionHelper.Update(action, false);
                }
            }
        }
    }
}
