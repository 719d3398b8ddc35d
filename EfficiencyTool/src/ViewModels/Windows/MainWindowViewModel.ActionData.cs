/*
 * Handles the main window's action data: placing the window on screen, loading the current
 * application's action list, converting stored action records into view items, and filling the
 * database with initial action slots. GetActionsByProcessName copies a list out of Main.AllActions
 * into Main.CurrentApplicationActionInfos under LockObject. InitData writes 36 slots per process
 * name, 12 per page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.Windows;
using Quicker.Server.Responses.ActionLibrarys;
using Stylet;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    ///     后台窗口vm
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string, object>>, GongSolutions.Wpf.DragDrop.IDropTarget
    {
        #region 公共方法

        /// <summary>
        ///     获取窗口位置
        /// </summary>
        /// <param name="x">x坐标</param>
        /// <param name="y">y坐标</param>
        /// <returns>坐标位置</returns>
        public (double X, double Y) GetPosition(int x, int y)
        {
            // The screen is found from the X and Y members, not from the x and y parameters.
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point(X, Y));
            // Screen sizes are in physical pixels, so dividing by these ratios converts them to
            // the window's units. For example, a 2880-pixel-wide screen at a ratio of 1.5 gives
            // 1920.
            double proportionX = GlobalVariable.ProportionX;
            double proportionY = GlobalVariable.ProportionY;

            double screenWidth = screen.Bounds.Width / proportionX;
            double screenHeight = screen.Bounds.Height / proportionY;
            x = (int)(x / proportionX);
            y = (int)(y / proportionY);
            double aaX = screen.WorkingArea.Location.X / proportionX;
            double aaY = screen.WorkingArea.Location.Y / proportionY;

            // Centers the window on the point, then clamps it to the screen. For example, x = 100
            // and Width = 400 give left = -100; with a working-area left of 0 and a left border of
            // 10, the first branch moves it to -10.
            double left = x - Main.Width / 2;
            double top = y - Main.Height / 2;
            if (left < aaX - Main.BorderThickness.Left)
            {
                left = aaX - Main.BorderThickness.Left;
            }
            else if (left + Main.Width > aaX + screenWidth)
            {
                // The right limit uses the full screen width measured from the working area's left
                // edge, and adds the border so the border may extend past the edge.
                left = aaX + screenWidth - Main.Width + Main.BorderThickness.Left;
            }

            if (top < aaY - Main.BorderThickness.Top)
            {
                top = aaY - Main.BorderThickness.Top;
            }
            else if (top + Main.Height > aaY + screenHeight)
            {
                top = aaY + screenHeight - Main.Height + Main.BorderThickness.Top;
            }

            return (left, top);
        }

        /// <summary>
        ///     通过程序名称获取全部动作
        /// </summary>
        /// <param name="isUserChanged"></param>
        public void GetActionsByProcessName(bool isUserChanged = false)
        {
            lock (LockObject)
            {
                try
                {
                    // An already filled list is kept unless the user asked for the change, so
                    // repeated calls do not reload or refresh it.
                    if (!Equals(0, Main.CurrentApplicationActionInfos.Count) && !isUserChanged)
                    {
                        return;
                    }

                    // The name is set just before the check, so temp is always "default2" here.
                    Main.CurrentApplicationName = "默认";
                    string temp = Equals("默认", Main.CurrentApplicationName)
                        ? "default2"
                        : GlobalVariable.ForegroundWindowProcessName;
                    // If the key is missing, the current list is left as it was, and its actions
                    // are still refreshed below.
                    if (Main.AllActions.ContainsKey(temp))
                    {
                        Main.CurrentApplicationActionInfos.Clear();
                        Main.CurrentApplicationActionInfos.AddRange(Main.AllActions[temp]);
                    }

                    // Every action in every loaded group is refreshed by its Id after the copy.
                    foreach (var i in Main.CurrentApplicationActionInfos)
                    {
                        foreach (var j in i.Actions)
                        {
                            RefreshAction(j.Id);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed, and the lock is released when the block
                    // exits.
                    LogUtil.Logger.Error(e.Message, e);
                }
            }
        }

        /// <summary>
        ///     数据库数据和视图数据转换
        /// </summary>
        /// <param name="actions"></param>
        /// <returns></returns>
        public List<MainActionInfo> DataConvert(List<ActionInfo> actions)
        {
            // Json and Variables are not carried over, and every item starts with Status set to
            // None.
            var list = new List<MainActionInfo>();

            foreach (var actionInfo in actions)
            {
                list.Add(new MainActionInfo
                {
                    Id = actionInfo.Id,
                    ProcessName = actionInfo.ProcessName,
                    Title = actionInfo.Title,
                    Icon = actionInfo.Icon,
                    Tip = actionInfo.Tip,
                    Category = actionInfo.Category,
                    Page = actionInfo.Page,
                    Index = actionInfo.Index,
                    Status = ActionStatus.None
                });
            }

            return list;
        }

        #endregion

        #region 私有方法

        /// <summary>
        ///     初始化数据库数据
        /// </summary>
        private void InitData(string processName, ActionInfoSqliteHelper actionInfoSqliteHelper)
        {
            // Slot positions start at page 1, index 0. The loops advance index and move to the
            // next page after 12, so 36 slots cover pages 1 to 3.
            int page = 1;
            int index = 0;
            //如果是初始化默认数据
            if (Equals("default2", processName))
            {
                //如果加载默认ACTION
                if (Main.IsActionLibLoading)
                {
                    // Only enabled, pinned and open library actions are used, after the SubList(8)
                    // call.
                    var list = Models.Windows.ActionLibraryModel.ActionList.Where(p => p.Enable && p.Pin && p.IsActionOpen)
                        .ToList().SubList(8);
                    int currentIndex = 0;
                    for (int i = 0; i < 36; i++)
                    {
                        if (currentIndex < list.Count)
                        {
                            // The action's full details are read from
                            // GlobalVariable.ActionLibraryDetailInfos by its Id and parsed as a
                            // GetActionResp.
                            var action = JsonUtil.JsonToObject<GetActionResp>(GlobalVariable
                                .ActionLibraryDetailInfos[list[currentIndex].Id]);
                            currentIndex++;
                            // If a cached image exists, its bytes are stored as Base64. If the
                            // result is null or empty, the icon value from the library is stored
                            // instead.
                            var path = FileUtil.GetCacheImage(action.Data.Icon);
                            actionInfoSqliteHelper.Insert(new ActionInfo
                            {
                                Id = Guid.NewGuid().ToString(),
                                ProcessName = processName,
                                Category = action.Data.Category,
                                Icon = path == null || Equals(0, path.Length)
                                    ? action.Data.Icon
                                    : Convert.ToBase64String(path),
                                Json = JsonUtil.ObjectToJson(action.Data.Actions),
                                Variables = JsonUtil.ObjectToJson(action.Data.Variables),
                                Title = action.Data.Title,
                                Page = page,
                                Index = index
                            }, false);
                        }
                        else
                        {
                            // Once the library actions run out, the remaining slots up to 36 are
                            // filled with records that have only an Id and a position.
                            actionInfoSqliteHelper.Insert(new ActionInfo
                            {
                                Id = Guid.NewGuid().ToString(),
                                ProcessName = processName,
                                Page = page,
                                Index = index
                            }, false);
                        }

                        index++;
                        // Index wraps at 12. For example, loop pass i = 13 lands on page 2, index
                        // 1.
                        if (Equals(12, index))
                        {
                            index = 0;
                            page++;
                        }
                    }

                    return;
                }

                // Without library loading, the built-in defaults are written, starting at page 1,
                // index 0.
                InitBuiltInData(processName, actionInfoSqliteHelper, page, index);
                return;
            }

            // Any process name other than "default2" gets 36 empty slots.
            for (int i = 0; i < 36; i++)
            {
                actionInfoSqliteHelper.Insert(new ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = processName,
                    Page = page,
                    Index = index
                }, false);
                index++;
                if (Equals(12, index))
                {
                    index = 0;
                    page++;
                }
            }
        }
        #endregion

    }
}
