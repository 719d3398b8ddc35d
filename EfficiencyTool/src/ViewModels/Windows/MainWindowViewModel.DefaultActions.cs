/*
 * Sets up and opens the main window's action tiles. InitActionInfos looks up the not-logged-in
 * rows stored under the "default1" process. When there are none, InitDefaultActions seeds page 1
 * and reports system details through AsynSend; otherwise the stored rows are inserted again with
 * new Ids. CreateAction first lets IsCanEdit block a tile that already has an editor open, then
 * sends Base actions to CreateBasicActionViewModel and Contextual ones to the combination editor,
 * after a plugin check built on GetTypes. ShowMainWindow records the foreground window, closes
 * other windows, positions and shows the main window, loads its actions and brings it to the
 * front; HideMainWindow and HideMenu undo the visible state.
 */
using EfficiencyTool.ActionEditor.ViewModels.Windows;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Models.Windows;
using GongSolutions.Wpf.DragDrop;
using Quicker.Server.Requests.ActionLibrarys;
using Quicker.Server.Responses.ActionLibrarys;
using Stylet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// MainWindowViewModel
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string, object>>, IDropTarget
    {
        /// <summary>
        /// InitDefaultActions
        /// </summary>
        /// <param name="helper"></param>
        private void InitDefaultActions(ActionInfoSqliteHelper helper)
        {
            //1.清空之前的数据
            Main.DefaultActionInfos.Clear();

            // Every seeded action goes on page 1.
            int page = 1;

            // Next free slot on the page. The first four inserts pass literal Index values 0 to 3,
            // so this variable is set by hand after each one to stay in step; both branches below
            // then read and advance it.
            int index = 0;

            // InitActionInfos queries this same process key, so once these rows exist, later
            // starts skip seeding.
            string process = "default1";

            //ZendeLio
            var actions1 = new List<ActionList>();

            // A single OpenURL step whose only input is a string URL variable; the list is
            // serialized into the row's Json below.
            actions1.Add(new ActionList
            {
                ActionType = ActionType.OpenURL,
                InputVariables = new List<VariableInfo>
                {
                    new VariableInfo
                    {
                        // The URL key marks this variable as the OpenURL step's address input.
                        Type = LanguageKey.URL,
                        ValueType = VariableValueType.StringValue,
                        Value = "https://www.zendelio.example/"
                    }
                }
            });

            // Every seeded row gets a new Guid Id, and its icon is a PNG under the app's base
            // directory Resources/Images stored as Base64. This title is the literal brand text,
            // while the other rows go through GetTitle.
            helper.Insert(new ActionInfo
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = process,
                Category = ActionCategory.Base,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/zendelio.png")),
                Json = JsonUtil.ObjectToJson(actions1),
                Title = "ZendeLio",
                Page = page,
                Index = 0
            });

            // Kept equal to the literal Index of the next insert.
            index = 1;

            //Homepage
            var actions4 = new List<ActionList>();

            actions4.Add(new ActionList
            {
                ActionType = ActionType.OpenURL,
                InputVariables = new List<VariableInfo>
                {
                    new VariableInfo
                    {
                        Type = LanguageKey.URL,
                        ValueType = VariableValueType.StringValue,
                        Value = "https://www.zendelio.example/products/windows-shortcuts.html"
                    }
                }
            });

            // Same pattern as above, at slot 1.
            helper.Insert(new ActionInfo
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = process,
                Category = ActionCategory.Base,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/homePage.png")),
                Json = JsonUtil.ObjectToJson(actions4),
                Title = GetTitle("Homepage"),
                Page = page,
                Index = 1
            });

            // Kept equal to the literal Index of the next insert.
            index = 2;

            //Pricing
            var actions5 = new List<ActionList>();

            actions5.Add(new ActionList
            {
                ActionType = ActionType.OpenURL,
                InputVariables = new List<VariableInfo>
                {
                    new VariableInfo
                    {
                        Type = LanguageKey.URL,
                        ValueType = VariableValueType.StringValue,
                        Value = "https://www.zendelio.example/purchase/buy-zendelio-shortcuts.html"
                    }
                }
            });

            // Same pattern, at slot 2.
            helper.Insert(new ActionInfo
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = process,
                Category = ActionCategory.Base,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/buyNow.png")),
                Json = JsonUtil.ObjectToJson(actions5),
                Title = GetTitle("Pricing"),
                Page = page,
                Index = 2
            });

            // Kept equal to the literal Index of the next insert.
            index = 3;

            //User Manual
            var actions2 = new List<ActionList>();

            actions2.Add(new ActionList
            {
                ActionType = ActionType.OpenURL,
                InputVariables = new List<VariableInfo>
                {
                    new VariableInfo
                    {
                        Type = LanguageKey.URL,
                        ValueType = VariableValueType.StringValue,
                        Value = "https://www.zendelio.example/guide/how-to-use-windows-shortcuts.html"
                    }
                }
            });

            // Same pattern, at slot 3; after it the dynamic part starts at index 4.
            helper.Insert(new ActionInfo
            {
                Id = Guid.NewGuid().ToString(),
                ProcessName = process,
                Category = ActionCategory.Base,
                Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/useManual.png")),
                Json = JsonUtil.ObjectToJson(actions2),
                Title = GetTitle("User Manual"),
                Page = page,
                Index = 3
            });

            // Slots 4 and up are filled by one of the two branches below.
            index = 4;

            // Library actions are used only when every Chinese library entry already has cached
            // detail JSON; otherwise a fixed built-in set fills the page.
            if (IsLibChineseX2())
            {
                // The loading flag is set here and is not reset in this method.
                Main.IsActionLibLoading = true;

                // Entries are taken in the library list's order.
                foreach (var item in ActionLibraryModel.ActionList.Where(x => x.Language.Equals("Chinese")).ToList())
                {
                    // Caps the library actions at slots 4 through 11, so at most eight are added.
                    // For example, with 20 Chinese entries, eight are inserted and the loop stops
                    // when index reaches 12.
                    if (index >= 12) break;

                    //需要查询对应的动作详情信息

                    var queryResp = JsonUtil.JsonToObject<GetActionResp>(GlobalVariable.ActionLibraryDetailInfos[item.Id]);

                    // The detail lookup by item.Id was checked by IsLibChineseX2 just before; the
                    // icon bytes are then looked up in the local image cache.
                    var icon = FileUtil.GetCacheImage(queryResp.Data.Icon);

                    // If the cache returns null or zero bytes, Icon keeps the library's own Icon
                    // value; otherwise it stores the cached bytes as Base64. Category, steps,
                    // variables and title are all taken from the library detail.
                    helper.Insert(new ActionInfo
                    {
                        Id = Guid.NewGuid().ToString(),
                        ProcessName = process,
                        Category = queryResp.Data.Category,
                        Icon = icon == null || 0.Equals(icon.Length) ? queryResp.Data.Icon : Convert.ToBase64String(icon),
                        Json = JsonUtil.ObjectToJson(queryResp.Data.Actions),
                        Variables = JsonUtil.ObjectToJson(queryResp.Data.Variables),
                        Title = queryResp.Data.Title,
                        Page = page,
                        Index = index
                    });
                    // Advances to the next slot; the cap check at the top of the loop uses this
                    // value.
                    index++;
                }
            }
            else
            {
                // Built-in fallback: eight actions at slots 4 to 11, in the order OCR, Screenshot,
                // Calculator, Pushpin, QR Code, Uninstall, Shutdown and Cancel Shutdown. The
                // Contextual ones take their prebuilt Json and Variables from helper methods.
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/OCR.png")),
                    Json = GetOCR(),
                    Title = GetTitle("OCR"),
                    Page = page,
                    Index = index
                });
                // Each insert is followed by an increment so the next row takes the next slot.
                index++;
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/screenshotAction.png")),
                    Json = ScreenshotActionUtil.GetScreenshotActionJson(),
                    Variables = ScreenshotActionUtil.GetVaribales(),
                    Title = GetTitle("Screenshot"),
                    Page = page,
                    Index = index
                });
                index++;
                //计算器
                var actions6 = new List<ActionList>();

                // A single run-script step that launches calc.exe.
                actions6.Add(GetRunScript("calc.exe", false));

                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Base,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/calculator.png")),
                    Json = JsonUtil.ObjectToJson(actions6),
                    Title = GetTitle("Calculator"),
                    Page = page,
                    Index = index
                });
                index++;
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/top.png")),
                    Json = PushpinUtil.GetJson(),
                    Variables = PushpinUtil.GetVariables(),
                    Title = GetTitle("Pushpin"),
                    Page = page,
                    Index = index
                });
                index++;
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/QRCode.png")),
                    Json = GetQRCodeJson(),
                    Variables = GetQRCodeVariables(),
                    Title = GetTitle("QR Code"),
                    Page = page,
                    Index = index
                });
                index++;
                var actions3 = new List<ActionList>();

                // A single run-script step for appwiz.cpl, the Windows Programs and Features
                // control panel applet.
                actions3.Add(GetRunScript("appwiz.cpl", false));

                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Base,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/uninstall.png")),
                    Json = JsonUtil.ObjectToJson(actions3),
                    Title = GetTitle("Uninstall"),
                    Page = page,
                    Index = index
                });
                index++;
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/shutdown.png")),
                    Json = GetShutdownJson(),
                    Variables = GetShutdownVariables(),
                    Title = GetTitle("Shutdown"),
                    Page = page,
                    Index = index
                });
                index++;
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = process,
                    Category = ActionCategory.Contextual,
                    Icon = Convert.ToBase64String(ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/cancelShutdown.png")),
                    Json = GetCancelShutdownJson(),
                    Variables = GetCancelShutdownVariables(),
                    Title = GetTitle("Cancel Shutdown"),
                    Page = page,
                    Index = index
                });
                // After the last built-in, index is 12, the same bound the library branch stops
                // at.
                index++;
            }

            #region 埋点

            //系统版本
            string sysOS = new Microsoft.VisualBasic.Devices.ComputerInfo().OSFullName;

            // Appends the OS bitness, for example "(x64)", to the full OS name.
            sysOS += Environment.Is64BitOperatingSystem ? "(x64)" : "(x86)";

            // Each report passes a group name ("PC" or "Users"), a key and a string value to
            // AsynSend.
            AsynSend("PC", "SysOS", sysOS);

            //系统语言
            AsynSend("PC", "SysLanguage", System.Globalization.CultureInfo.InstalledUICulture.Name);

            //CPU型号
            string cpu = "";

            // WMI query over Win32_Processor.
            ManagementObjectSearcher cpuu = new ManagementObjectSearcher("Select * from Win32_Processor");

            // The loop overwrites cpu on each result, so only the last processor's Name is kept.
            // If the query returns nothing, an empty string is sent.
            foreach (ManagementObject queryObj in cpuu.Get())
            {
                cpu = queryObj["Name"].ToString();
            }
            // Releases the WMI searcher once the results have been read.
            cpuu.Dispose();

            AsynSend("PC", "CPU", cpu);

            //显示器分辨率
            List<string> screens = new List<string>();

            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                // Each screen's bounds are formatted as width*height. Two monitors give, for
                // example, "1920*1080 | 2560*1440" after the join below.
                screens.Add(string.Format("{0}*{1}", screen.Bounds.Width, screen.Bounds.Height));
            }

            AsynSend("PC", "Resolution", string.Join(" | ", screens));

            //实际激活日期
            AsynSend("Users", "Setup_Time", DateTime.Now.ToString("yyyy-MM-dd"));

            #endregion 埋点
        }

        //是否中文X2
        private bool IsLibChineseX2()
        {
            //判断动作库中的中文动作详情是否都已加载

            var actions = ActionLibraryModel.ActionList.Where(x => x.Language.Equals("Chinese")).ToList();

            // An empty Chinese list returns false, so the built-in set is seeded rather than
            // nothing.
            if (actions.Count > 0)
            {
                foreach (var item in actions)
                {
                    // A single entry without cached details is enough to reject the library
                    // branch.
                    if (!GlobalVariable.ActionLibraryDetailInfos.ContainsKey(item.Id)) return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        private void InitActionInfos(ActionInfoSqliteHelper helper)
        {
            // Only rows stored under "default1" are read here.
            var notLoginItems = helper.GetNotLoginActionsByProcessName("default1");

            // A zero count means nothing has been stored yet, so the default page is seeded
            // instead.
            if (0.Equals(notLoginItems.Count))
            {
                //首次使用
                InitDefaultActions(helper);
                // Seeding already inserted the rows, so the copy loop below must not run.
                return;
            }

            // Each stored action is copied with a fresh Id; Variables is among the copied
            // fields.
            foreach (var item in notLoginItems)
            {
                // Copies keep the source row's ProcessName, Page and Index, so each one lands in
                // the same slot as its source.
                helper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = item.ProcessName,
                    Category = item.Category,
                    Icon = item.Icon,
                    Json = item.Json,
                    Variables = item.Variables,
                    Title = item.Title,
                    Page = item.Page,
                    Index = item.Index
                });
            }
        }

        /// <summary>
        /// CreateAction
        /// </summary>
        /// <param name="item"></param>
        /// <param name="category"></param>
        /// <param name="type"></param>
        public void CreateAction(MainActionInfo item, ActionCategory category, ActionType? type = null)
        {
            // A null tile is ignored.
            if (item == null) return;

            // Stops when an editor for this tile is already open; IsCanEdit shows the reason.
            if (!IsCanEdit(item)) return;

            item.Category = category;

            // A tile with an icon or a title is an existing action and is marked Edit; a blank
            // slot is marked Create. For example, icon "" and title "Calc" gives Edit.
            item.Status = !string.IsNullOrEmpty(item.Icon) || !string.IsNullOrEmpty(item.Title) ? ActionStatus.Edit : ActionStatus.Create;

            // Base actions go to the single-step editor; Contextual ones go to the combination
            // editor below.
            if (ActionCategory.Base.Equals(item.Category))
            {
                CreateBaseAction(item, type);
            }
            else if (ActionCategory.Contextual.Equals(item.Category))
            {
                //初始化悬浮窗口
                var helper = new ActionInfoSqliteHelper();

                // Reads the stored row for this tile; its Json holds the step tree.
                var data = helper.GetActionById(item.Id);

                // Empty Json means a new combination, so there are no step types to check.
                if (!string.IsNullOrEmpty(data.Json))
                {
                    var actions = JsonUtil.JsonToObject<List<ActionList>>(data.Json);

                    List<ActionType> types = new List<ActionType>();

                    // GetTypes flattens nested steps, so types used inside sub-steps are checked
                    // too.
                    GetTypes(actions, ref types);

                    // Duplicates are dropped so each distinct type is checked once.
                    types = types.Distinct().ToList();

                    foreach (var _item in types)
                    {
                        // The first step type not in Main.ActionTypes shows the plugin-missing
                        // message, resets Status to None so the tile can be opened again, and
                        // returns without opening the editor.
                        if (!Main.ActionTypes.Contains(_item))
                        {
                            //可能需要下载插件

                            Execute.OnUIThreadSync(() =>
                            {
                                ShowMessageBox(StringResources.Language.PluginMissing);
                            });


                            item.Status = ActionStatus.None;
                            return;
                        }
                    }
                }

                // The editor is opened by the action's Id, and the main window is hidden
                // afterwards.
                ShowWindow(new CombinationActionEditorViewModel(item.Id));

                HideMainWindow();
            }
            else
            {
                // Any other category is only logged to the console.
                Console.WriteLine("动作类别不对");
            }
        }

        /// <summary>
        /// Walks depth-first and adds a step's nested steps before the step itself; a parent with
        /// two children yields [child1, child2, parent]. Each step must have ActionType set,
        /// because .Value on a null nullable throws InvalidOperationException.
        /// </summary>
        public void GetTypes(List<ActionList> actions, ref List<ActionType> types)
        {
            foreach (var action in actions)
            {
                if (action.AtionSteps != null)
                {
                    GetTypes(action.AtionSteps, ref types);
                }
                types.Add(action.ActionType.Value);
            }
        }

        /// <summary>
        /// CreateBaseAction
        /// </summary>
        /// <param name="item"></param>
        /// <param name="type"></param>
        public void CreateBaseAction(MainActionInfo item, ActionType? type)
        {
            // A Create status opens the editor with the requested type for a new action; otherwise
            // the editor opens with only the item, to edit it.
            var createBaseAction = Equals(ActionStatus.Create, item.Status) ? new CreateBasicActionViewModel(type, item) : new CreateBasicActionViewModel(item);
            ShowWindow(createBaseAction);
        }

        public bool IsCanEdit(MainActionInfo item)
        {
            // Edit or Create status means an editor is already open for this tile. A message is
            // shown synchronously on the UI thread and false is returned; any other status allows
            // editing.
            if (Equals(ActionStatus.Edit, item.Status))
            {
                Execute.OnUIThreadSync(() => ShowMessageBox(StringResources.Language.StatusEdit));
                return false;
            }
            else if (Equals(ActionStatus.Create, item.Status))
            {
                Execute.OnUIThreadSync(() => ShowMessageBox(StringResources.Language.StatusCreate));
                return false;
            }
            return true;
        }

        /// <summary>
        /// HideMainWindow
        /// </summary>
        public void HideMainWindow()
        {
            // Hides only while the window is shown and no ActionLibrary view is set.
            if (Main.IsShow && ActionLibrary == null)
            {
                // Menus are closed before IsShow is cleared.
                HideMenu();
                Main.IsShow = false;
            }
        }

        public void HideMenu()
        {
            // Closes the main menu and every per-action menu in both the default groups and the
            // current-application groups.
            Main.IsOpenMenu = false;

            foreach (var type in Main.DefaultActionInfos)
            {
                foreach (var item in type.Actions)
                {
                    item.IsOpenMenu = false;
                }
            }

            foreach (var type in Main.CurrentApplicationActionInfos)
            {
                foreach (var item in type.Actions)
                {
                    item.IsOpenMenu = false;
                }
            }
        }

        /// <summary>
        /// ShowMainWindow
        /// </summary>
        public void ShowMainWindow()
        {
            // The parameterless overload reuses the stored X and Y and sets isLocation to true.
            ShowMainWindow(X, Y, true);
        }

        /// <summary>
        /// ShowMainWindow
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="isLocation"></param>
        public void ShowMainWindow(int x, int y, bool isLocation = false)
        {
            // On the first show, the user's actions are loaded once before anything is displayed.
            if (GlobalVariable.IsFirstShowMainWindow)
            {
                while (GlobalVariable.IsFirstShowMainWindow)
                {
                    // The flag is cleared before the call, so the loop repeats only if
                    // GetCurrentUserActions sets it back to true.
                    GlobalVariable.IsFirstShowMainWindow = false;
                    GetCurrentUserActions();
                }
            }

            // Records the window that was in front before this window takes focus at the end of
            // this method.
            GlobalVariable.CurrentApplicationHandle = User32.GetForegroundWindow();

            // Other windows are closed synchronously before the main window is positioned.
            HideOtherWindow();

            Main.IsLocation = isLocation;

            // GetPosition turns x and y into the window's top-left point.
            var point = GetPosition(x, y);

            // The position is applied synchronously on the UI thread, so it is in place before
            // IsShow becomes true.
            Execute.OnUIThreadSync(() =>
            {
                Main.WindowLeft = point.X;
                Main.WindowTop = point.Y;
            });

            Main.IsShow = true;

            // Loads the actions for the current process after the window is marked shown.
            GetActionsByProcessName(false);

            // Brings the main window to the front last, after its position and contents are set.
            User32.SetForegroundWindow(Main.MainHandle);
        }

        private void HideOtherWindow()
        {
            // Dispatcher.Send runs the close on the UI thread and waits for it, so the caller
            // continues only after other windows are closed.
            Execute.Dispatcher.Send(() =>
            {
                Common.Extends.ClosingHelper.CloseWindow();
            });
        }
    }
}
