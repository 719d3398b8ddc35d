/*
 * Lets the user pick an installed program from its shortcuts, with a filterable list. On first use
 * (the shared icon cache is empty) RefreshCmd scans shortcut files on a worker thread into the
 * static SelectApplicationModel.ApplicationList and caches each icon by target path. When the scan
 * finishes, SearchCmd runs. SearchCmd copies the matching entries into the bound Applications
 * collection under a static lock. Because that list and cache are static, a later dialog can skip
 * the scan and filter the entries already loaded.
 */
namespace EfficiencyTool.ViewModels.Windows
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.WindowsAPICodePack.Shell;
    using System.Collections.Generic;
    using EfficiencyTool.Common.Extends;
    using EfficiencyTool.Models.Windows;
    using System.Collections.Concurrent;
    using EfficiencyTool.Common.Models.Variables;
    using System.ComponentModel;
    using EfficiencyTool.Common.Delegates;
    using System.Runtime.CompilerServices;

    public class SelectApplicationViewModel : EfficiencyTool.Common.Extends.ViewModelBase
    {
        private EfficiencyTool.Models.Windows.SelectApplicationModel _SelectApplication;

        public EfficiencyTool.Models.Windows.SelectApplicationModel SelectApplication
        {
            get { return _SelectApplication; }
            set
            {
                if (object.Equals(_SelectApplication, value))
                {
                    return;
                }

                _SelectApplication = value;
                OnPropertyChanged("SelectApplication");
            }
        }

        private EfficiencyTool.Models.Windows.SelectApplicationInfo _Application;

        /// <summary>
        /// The chosen program; SaveCmd and CanSaveCmd depend on it being non-null.
        /// </summary>
        public EfficiencyTool.Models.Windows.SelectApplicationInfo Application
        {
            get { return _Application; }
            set
            {
                if (object.Equals(_Application, value))
                {
                    return;
                }

                _Application = value;
                // CanSaveCmd is computed from Application, so it is raised here to make bindings
                // re-read the save state.
                OnPropertyChanged("CanSaveCmd");
                OnPropertyChanged("Application");
            }
        }

        public SelectApplicationViewModel()
        {
            base.DisplayName = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(EfficiencyTool.Common.Enums.LanguageKey.SelectTheTargetProgram);
            SelectApplication = new EfficiencyTool.Models.Windows.SelectApplicationModel();

            // An empty icon cache is taken to mean no scan has filled the shared list yet, so a
            // full reload runs instead of a filter.
            if (object.Equals(0, EfficiencyTool.Common.Models.Variables.GlobalVariable.ApplicationList.Count))
            {
                RefreshCmd();
                return;
            }

            this.SearchCmd();
        }

        public void SearchCmd()
        {
            // Runs on the thread pool so the 300 ms debounce sleep in FilterApplications does not
            // block the UI thread.
            System.Threading.Tasks.Task.Run(FilterApplications);
        }

        public void RefreshCmd()
        {
            // IsCanRefresh stays false until OnLoadApplicationsCompleted, so a second refresh
            // during a scan returns here.
            if (!SelectApplication.IsCanRefresh)
            {
                return;
            }

            SelectApplication.IsCanRefresh = false;
            SelectApplication.Loading = true;
            // Both lists are emptied before the scan, so the continuation's search shows only
            // freshly loaded entries.
            EfficiencyTool.Models.Windows.SelectApplicationModel.ApplicationList.Clear();
            SelectApplication.Applications.Clear();
            System.Threading.Tasks.Task.Run(LoadApplications).ContinueWith(OnLoadApplicationsCompleted);
        }

        public void SaveCmd()
        {
            if (Application == null)
            {
                return;
            }

            // The dialog closes with true only when an entry is selected; the caller reads
            // Application for the result.
            base.Close(true);
        }

        public void CancelCmd()
        {
            if (_notifier != null)
            {
                _notifier.Dispose();
            }

            base.Close(false);
        }

        public void PreviewKeyDownCmd(System.Windows.Input.KeyEventArgs e)
        {
            // Enter confirms the selection instead of reaching the focused control, and does
            // nothing if no entry is selected.
            if (object.Equals(System.Windows.Input.Key.Return, e.Key))
            {
                e.Handled = true;
                SaveCmd();
            }
        }

        public bool CanSaveCmd
        {
            get { return Application != null; }
        }

        /// <summary>
        /// Turns one shortcut file into a list entry. Any failure, including a file that is not a
        /// shell link (the cast throws), is logged, and the file is skipped.
        /// </summary>
        void AddShortcut(ZetaLongPaths.ZlpFileInfo item)
        {
            try
            {
                Microsoft.WindowsAPICodePack.Shell.ShellLink shell = (Microsoft.WindowsAPICodePack.Shell.ShellLink)Microsoft.WindowsAPICodePack.Shell.ShellObject.FromParsingName(item.FullName);

                // Shortcuts whose name contains this fixed text are left out of the list.
                if (shell.Name.Contains("卸载"))
                {
                    return;
                }

                // The same name and target seen through several folders (for example desktop and
                // Start menu) produce a single entry.
                SelectApplicationInfo existing = EfficiencyTool.Models.Windows.SelectApplicationModel.ApplicationList.FirstOrDefault(e => e.Name == shell.Name && e.TargetPath == shell.TargetLocation);
                if (existing != null)
                {
                    return;
                }

                SelectApplicationInfo model = new EfficiencyTool.Models.Windows.SelectApplicationInfo()
                {
                    Name = shell.Name,
                    Path = item.FullName,
                    TargetPath = shell.TargetLocation
                };

                // Reuses the cached icon for this target path, so later scans skip icon extraction
                // for targets seen before.
                if (EfficiencyTool.Common.Models.Variables.GlobalVariable.ApplicationList.ContainsKey(model.TargetPath))
                {
                    model.Image = EfficiencyTool.Common.Models.Variables.GlobalVariable.ApplicationList[model.TargetPath];
                    EfficiencyTool.Models.Windows.SelectApplicationModel.ApplicationList.Add(model);
                    return;
                }

                // For .msc or .url targets, the -SpeechUX argument, or an msedge_proxy target, the
                // icon is taken through the shell link (V2). Every other target uses the
                // path-based extractor.
                if (!object.Equals(".msc", System.IO.Path.GetExtension(shell.TargetLocation)) &&
                    !object.Equals(".url", System.IO.Path.GetExtension(shell.TargetLocation)) &&
                    !object.Equals("-SpeechUX", shell.Arguments) &&
                    !object.Equals("msedge_proxy", System.IO.Path.GetFileNameWithoutExtension(shell.TargetLocation))
                    )
                {
                    model.Image = EfficiencyTool.Common.Utils.FileUtil.GetApplicationIcons(item.FullName, shell.TargetLocation);
                }
                else
                {
                    model.Image = EfficiencyTool.Common.Utils.FileUtil.GetApplicationIconsV2(item.FullName, shell);
                }

                EfficiencyTool.Models.Windows.SelectApplicationModel.ApplicationList.Add(model);

                // Caching by target path lets later scans and dialogs reuse this icon through the
                // branch above.
                if (!EfficiencyTool.Common.Models.Variables.GlobalVariable.ApplicationList.ContainsKey(model.TargetPath))
                {
                    EfficiencyTool.Common.Models.Variables.GlobalVariable.ApplicationList.TryAdd(model.TargetPath, model.Image);
                }
            }
            catch (Exception ex)
            {
                EfficiencyTool.Common.Utils.LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Static, so filtering is serialized across every instance of this view model, since all
        /// of them share the static application list.
        /// </summary>
        static object SearchLock;

        static SelectApplicationViewModel()
        {
            SearchLock = new object();
        }

        /// <summary>
        /// Time of the most recent filter request, used to drop all but the latest of quick
        /// successive requests.
        /// </summary>
        long _lastSearchTimestamp;

        private void FilterApplications()
        {
            // Debounce: a call at 0 ms sleeps to 300. If another call at 150 ms overwrote the
            // stamp, 300−150=150 < 200 and the first call returns. The second wakes at 450, sees
            // 300, and filters.
            _lastSearchTimestamp = EfficiencyTool.Common.Utils.TimeStampUtil.ToTimestamp(System.DateTime.Now, EfficiencyTool.Common.Utils.TimestampEnum.Millisecond);
            Thread.Sleep(300);

            if (EfficiencyTool.Common.Utils.TimeStampUtil.ToTimestamp(System.DateTime.Now, EfficiencyTool.Common.Utils.TimestampEnum.Millisecond) - _lastSearchTimestamp < 200L)
            {
                return;
            }

            lock (SearchLock)
            {
                try
                {
                    // Clearing the selection also raises CanSaveCmd, so a result set that changes
                    // under the user cannot leave a stale choice saveable.
                    Application = null;
                    SelectApplication.Applications.Clear();
                    string fileName = SelectApplication.FileName;
                    if (string.IsNullOrEmpty(fileName.Trim()))
                    {
                        SelectApplication.Applications.AddRange(SelectApplicationModel.ApplicationList);
                    }
                    else
                    {
                        // Case-insensitive substring match on the trimmed filter text; an
                        // all-whitespace filter takes the branch above and shows every entry.
                        SelectApplication.Applications.AddRange(SelectApplicationModel.ApplicationList.Where(e => e.Name.ToLower().Contains(fileName.Trim().ToLower())).ToList());
                    }
                }
                catch
                {
                }
            }
        }

        private void LoadApplications()
        {
            try
            {
                System.Collections.Generic.List<ZetaLongPaths.ZlpFileInfo> list = new System.Collections.Generic.List<ZetaLongPaths.ZlpFileInfo>();
                // GetDirector appends the .lnk files from each folder to the same list, so all
                // four locations go through AddShortcut together.
                EfficiencyTool.Common.Utils.FileUtil.GetDirector(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), "*.lnk", ref list);
                EfficiencyTool.Common.Utils.FileUtil.GetDirector(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "*.lnk", ref list);
                EfficiencyTool.Common.Utils.FileUtil.GetDirector(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "*.lnk", ref list);
                EfficiencyTool.Common.Utils.FileUtil.GetDirector(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "*.lnk", ref list);

                foreach (var item in list)
                {
                    AddShortcut(item);
                }
            }
            catch (Exception ex)
            {
                EfficiencyTool.Common.Utils.LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs whether or not the load failed, so refresh is re-enabled and the spinner stops in
        /// every case.
        /// </summary>
        private void OnLoadApplicationsCompleted(System.Threading.Tasks.Task t)
        {
            SelectApplication.IsCanRefresh = true;
            SelectApplication.Loading = false;
            SearchCmd();
        }
    }
}
