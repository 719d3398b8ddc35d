/*
 * Holds process-wide static state shared while actions run. Most of it sits in thread-safe
 * dictionaries keyed by a string id; the rest is an F8 flag and two plain string lists. TryRemove
 * tears down one id across several of these maps and closes that id's progress bars that are still
 * active. It then removes the id's mapped action id and passes that value to the SQLite cache
 * helper.
 */
namespace EfficiencyTool.Action.Models.Variables
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    using Common.Enums;
    using Common.Helpers;
    using Common.Models.DataStructures;
    using Common.Models.Structs;

    using EfficiencyTool.Action.ViewModels.Windows;

    using Stylet;

    public class GlobalVariable
    {
        public static ConcurrentDictionary<string, ExcuteActionBaseInfo> ActionGlobalVariables { get; set; } = new ConcurrentDictionary<string, ExcuteActionBaseInfo>();

        public static ConcurrentDictionary<string, ConcurrentDictionary<string, string>> DynamicExpressoVariables { get; set; } = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();

        public static ConcurrentDictionary<string, WindowRect> UserSelectionWindowPositions { get; set; } = new ConcurrentDictionary<string, WindowRect>();

        public static bool IsClickF8 { get; set; }

        public static List<string> BreakActions { get; set; } = new List<string>();
        public static List<string> ContinueActions { get; set; } = new List<string>();

        public static ConcurrentDictionary<string, WaitWindowViewModel> WaitWindows { get; set; } = new ConcurrentDictionary<string, WaitWindowViewModel>();

        /// <summary>
        /// Two-level map: the outer key is the same string id that TryRemove uses, and the inner
        /// key is a long per progress bar, so one id can own several bars.
        /// </summary>
        public static ConcurrentDictionary<string, ConcurrentDictionary<long, ShowProgressBarViewModel>> ShowProgressBars { get; set; } = new ConcurrentDictionary<string, ConcurrentDictionary<long, ShowProgressBarViewModel>>();
        public static ConcurrentDictionary<string, string> ActionIds { get; set; } = new ConcurrentDictionary<string, string>();

        public static void TryRemove(string id)
        {
            ActionGlobalVariables.TryRemove(id, out _);
            UserSelectionWindowPositions.TryRemove(id, out _);
            WaitWindows.TryRemove(id, out _);
            // The entry is taken out of the map before its bars are closed, so they can no longer
            // be reached through ShowProgressBars while closing; the out value is null when the id
            // had none, hence the check.
            ShowProgressBars.TryRemove(id, out var showProgressBarList);
            if (showProgressBarList != null)
            {
                foreach (var item in showProgressBarList)
                {
                    // Only bars that Stylet still reports as Active are closed; inactive or
                    // already closed ones are left as they are.
                    if (item.Value.ScreenState == ScreenState.Active)
                    {
                        item.Value.Close();
                    }
                }
            }

            // This removal runs last; if the id has no entry, ActionId is null and that null is
            // what UpdateCacheToSQLite receives.
            ActionIds.TryRemove(id, out string ActionId);
            new ActionInfoSqliteHelper().UpdateCacheToSQLite(ActionId);
        }
    }
}
