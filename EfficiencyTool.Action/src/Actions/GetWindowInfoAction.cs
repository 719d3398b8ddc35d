/*
 * Resolves one target window handle from the action's input variables, then writes facts about
 * that window into each output variable. The handle can come from the foreground window, from the
 * handle stored in GlobalVariable.ShowMainWindowBeforeMousePositionWindow, from the window under
 * the point ViewModelBase.X/ViewModelBase.Y, from a given handle, or from a filtered walk over
 * top-level windows. For that walk, Excute first stores the class, title, process and visibility
 * filters in private properties, because the EnumThreadWindows callback reads them for every
 * window and collects matches into Windows. When no window is found, the HandleError flag decides
 * between throwing and setting HandleExist to false.
 */
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Structs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Action.Bases;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static EfficiencyTool.Common.WinApis.User32;

namespace EfficiencyTool.Action.Actions
{
    public class GetWindowInfoAction : ActionBase
    {
        public override ActionType ActionType => ActionType.GetWindowInfo;

        public override void Excute()
        {
            // Each flag is true only when the input's value prints exactly as "True". A missing
            // input or any other text gives false.
            var throwException = "True".Equals(this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.HandleError)?.Value?.ToString());
            var useAbsolutePosition = "True".Equals(this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.AbsoluteLocation)?.Value?.ToString());
            this.IsRegularMatch = "True".Equals(this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.RegularMatch)?.Value?.ToString());
            // TargetWindow is also read by EnumThreadWindows to decide whether enumeration stops
            // after the first match, so it must be set before EnumWindows runs.
            this.TargetWindow = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.TargetWindow).Value.ToEnum<LanguageKey>();
            var targetHWnd = IntPtr.Zero;
            switch (this.TargetWindow)
            {
                case LanguageKey.CurrentWindow:
                    targetHWnd = GetForegroundWindow();
                    break;
                case LanguageKey.MainWindow:
                    targetHWnd = GetRootWindow(GlobalVariable.ShowMainWindowBeforeMousePositionWindow);
                    break;

                case LanguageKey.LastForegroundWindow:
                    targetHWnd = GlobalVariable.ShowMainWindowBeforeMousePositionWindow;
                    break;

                case LanguageKey.PointedWindow:
                    targetHWnd = GetWindowFromPoint((int)ViewModelBase.X, (int)ViewModelBase.Y);
                    break;

                case LanguageKey.PointedRootWindow:
                    targetHWnd = GetWindowFromPoint((int)ViewModelBase.X, (int)ViewModelBase.Y);
                    targetHWnd = GetRootWindow(targetHWnd);
                    break;

                case LanguageKey.SpecifiedWindow:
                    // A handle value of 0 falls back to the foreground window. Any other number is
                    // used directly as the window handle.
                    var hWnd = this.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.WindowHandle)?.Value.TryInt();
                    if (object.Equals(0, hWnd))
                    {
                        targetHWnd = GetForegroundWindow();
                    }
                    else
                    {
                        targetHWnd = new IntPtr(hWnd.Value);
                    }
                    break;

                case LanguageKey.AllAcquisitionStopAtFirst:
                case LanguageKey.Windows:
                    // Class name and window title are used as filters in EnumThreadWindows. A null
                    // or empty value means that filter is not applied.
                    this.WindowClassName = ExpressionUtil.GetValue(InputVariables, LanguageKey.ClassName, this.Id, default(VariableValueType), throwException)?.ToString();
                    this.WindowName = ExpressionUtil.GetValue(InputVariables, LanguageKey.WindowName, this.Id, default(VariableValueType), throwException)?.ToString();
                    // The value may be a process id or a process name. Only the first matching
                    // process is used.
                    var pid = ExpressionUtil.GetValue(InputVariables, LanguageKey.PropcessIDOrName, this.Id, default(VariableValueType), throwException)?.ToString();
                    if (!string.IsNullOrEmpty(pid))
                    {
                        Process process = null;
                        // Numeric text is tried as an id first. If Process.GetProcessById throws
                        // because no such process exists, the same text is retried as a name, so
                        // "1234" with no process 1234 looks for a process named "1234".
                        if (int.TryParse(pid, out var id))
                        {
                            try
                            {
                                process = Process.GetProcessById(id);
                            }
                            catch
                            {
                            }
                            if (process == null)
                            {
                                process = Process.GetProcessesByName(pid).FirstOrDefault();
                            }
                        }
                        else
                        {
                            process = Process.GetProcessesByName(pid).FirstOrDefault();
                        }

                        if (process != null)
                        {
                            this.Pid = process.Id;
                        }
                        else
                        {
                            // An unresolvable process stops the action before any enumeration.
                            // Other output variables keep their previous values.
                            if (throwException)
                            {
                                throw new Exception(LanguageKey.HandleNotFound.ToString());
                            }
                            var exists = this.OutputVariables.FirstOrDefault(x => x.Type == LanguageKey.HandleExist);
                            if (exists != null)
                            {
                                exists.Value = false;
                            }
                            return;
                        }
                    }
                    // Only the value LanguageKey.IsVisible turns on the visibility filter in
                    // EnumThreadWindows. Unlike the other inputs, this one is read with First, so
                    // it must be present.
                    this.OnlyVisibleWindows = this.InputVariables.First(x => x.Type == LanguageKey.IsVisible).Value.ToEnum<LanguageKey>();
                    // The list is cleared so matches from an earlier run of this instance are not
                    // mixed in.
                    this.Windows.Clear();
                    // EnumWindows calls EnumThreadWindows once per top-level window until the
                    // callback returns false. The result is the first collected handle in
                    // enumeration order.
                    EnumWindows(this.EnumThreadWindows, IntPtr.Zero);
                    if (this.Windows.Count > 0)
                    {
                        targetHWnd = this.Windows.First();
                    }
                    break;
            }
            // A zero handle means nothing was resolved. This can be an empty enumeration, no
            // foreground window, or no window at the point.
            if (targetHWnd == IntPtr.Zero)
            {
                if (throwException)
                {
                    throw new Exception(LanguageKey.HandleNotFound.ToString());
                }
                var exists = this.OutputVariables.FirstOrDefault(x => x.Type == LanguageKey.HandleExist);
                if (exists != null)
                {
                    exists.Value = false;
                }
                return;
            }
            // The owning process id is read once and shared by the PropcessID, PropcessName and
            // PropcessFile outputs.
            GetWindowThreadProcessId(targetHWnd, out var windowProcessId);
            foreach (var curParam in this.OutputVariables)
            {
                switch (curParam.Type)
                {
                    case LanguageKey.HandleExist:
                        // Always true at this point, since a zero handle returned earlier.
                        curParam.Value = targetHWnd != IntPtr.Zero;
                        break;

                    case LanguageKey.HWind:
                        curParam.Value = (int)targetHWnd;
                        break;

                    case LanguageKey.WindowTitle:
                        // Text is read into a 256-character buffer, so longer titles come back cut
                        // short. On failure without HandleError, continue leaves this output
                        // unchanged and moves on to the next one.
                        var titleString = new StringBuilder(256);
                        if (!GetWindowText(targetHWnd, titleString, titleString.Capacity))
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        curParam.Value = titleString.ToString();
                        break;

                    case LanguageKey.WindowClassName:
                        var classNameString = new StringBuilder(256);
                        if (!GetClassName(targetHWnd, classNameString, classNameString.Capacity))
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        curParam.Value = classNameString.ToString();
                        break;

                    case LanguageKey.PropcessID:
                        curParam.Value = windowProcessId;
                        break;

                    case LanguageKey.PropcessName:
                        // Looks up the process again by the id taken from the window rather than
                        // reusing the one found during filtering.
                        var process = Process.GetProcessById(windowProcessId);
                        curParam.Value = process.ProcessName;
                        break;

                    case LanguageKey.PropcessFile:
                        // The process handle is opened and closed around a single call. Passing a
                        // zero module handle to GetModuleFileNameEx asks for the path of the
                        // process's main executable. The handle is closed before the result is
                        // checked, so it is released on both paths.
                        var hWnd_ = Kernel32.OpenProcess(WinapiConstant.PROCESS_ALL_ACCESS, 0, windowProcessId);
                        var shortPath = new StringBuilder(256);
                        var gotPath = Psapi.GetModuleFileNameEx(hWnd_, (IntPtr)0, shortPath, shortPath.Capacity);
                        Kernel32.CloseHandle(hWnd_);
                        if (!gotPath)
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        curParam.Value = shortPath.ToString();
                        break;

                    case LanguageKey.ParentWindow:
                        var parent = User32.GetParent(targetHWnd);
                        // A window with no parent reports the desktop window instead of zero. This
                        // value is stored as an IntPtr, while HWind stores an int.
                        if (parent == IntPtr.Zero)
                        {
                            parent = GetDesktopWindow();
                        }
                        curParam.Value = parent;
                        break;

                    case LanguageKey.RootWindow:
                    case LanguageKey.TopLevelWindow:
                        // RootWindow and TopLevelWindow share one branch and give the same value.
                        curParam.Value = GetRootWindow(targetHWnd);
                        break;

                    case LanguageKey.WindowBound:
                        var rect = default(WindowRect);
                        if (!GetWindowRectV2(targetHWnd, ref rect, useAbsolutePosition))
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        // Six comma-separated numbers. A rect with Left 10, Top 20, Right 110,
                        // Bottom 70, Width 100 and Height 50 yields "10,20,110,70,100,50".
                        curParam.Value = string.Format("{0},{1},{2},{3},{4},{5}", rect.Left, rect.Top, rect.Right, rect.Bottom, rect.Width, rect.Height);
                        break;

                    case LanguageKey.WindowBoundWithoutShadow:
                        // Uses the same GetWindowRectV2 call as WindowBound and differs only in
                        // leaving out width and height. For the example above it yields
                        // "10,20,110,70".
                        rect = default(WindowRect);
                        if (!GetWindowRectV2(targetHWnd, ref rect, useAbsolutePosition))
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        curParam.Value = string.Format("{0},{1},{2},{3}", rect.Left, rect.Top, rect.Right, rect.Bottom);
                        break;

                    case LanguageKey.WindowBoundObject:
                        rect = default(WindowRect);
                        if (!GetWindowRectV2(targetHWnd, ref rect, useAbsolutePosition))
                        {
                            if (!throwException)
                            {
                                continue;
                            }
                            throw new Exception(LanguageKey.HandleNotFound.ToString());
                        }
                        // The same six values as WindowBound, exposed as a dictionary keyed by
                        // field name instead of as a string.
                        var bound = new System.Collections.Generic.Dictionary<string, object>();
                        bound.Add("Left", rect.Left);
                        bound.Add("Top", rect.Top);
                        bound.Add("Right", rect.Right);
                        bound.Add("Bottom", rect.Bottom);
                        bound.Add("Width", rect.Width);
                        bound.Add("Height", rect.Height);
                        curParam.Value = bound;
                        break;

                    case LanguageKey.SubWindows:
                        // EnumChildWindows visits every descendant, not only direct children. The
                        // callback keeps only visible ones, and the list is cleared first so an
                        // earlier run's children are not carried over.
                        this.SubWindows.Clear();
                        User32.EnumChildWindows(targetHWnd, this.EnumChildWindows, IntPtr.Zero);
                        var subWindows = new System.Collections.Generic.Dictionary<string, object>();
                        foreach (var window in this.SubWindows)
                        {
                            titleString = new StringBuilder(256);
                            User32.GetWindowText(window, titleString, titleString.Capacity);
                            // Only windows with a non-empty title are reported. Keys are the
                            // handle as a decimal string and values are the titles.
                            if (!string.IsNullOrEmpty(titleString.ToString()))
                            {
                                subWindows.Add(window.ToString(), titleString.ToString());
                            }
                        }
                        curParam.Value = subWindows;
                        break;

                    case LanguageKey.Windows:
                        var windows = new System.Collections.Generic.Dictionary<string, object>();
                        // Lists the handles collected by the enumeration branch, again keeping
                        // only those with a non-empty title.
                        foreach (var window in this.Windows)
                        {
                            titleString = new StringBuilder(256);
                            User32.GetWindowText(window, titleString, titleString.Capacity);
                            if (!string.IsNullOrEmpty(titleString.ToString()))
                            {
                                windows.Add(window.ToString(), titleString.ToString());
                            }
                        }
                        curParam.Value = windows;
                        break;

                    case LanguageKey.IsTopMostWindow:
                        curParam.Value = User32.IsTopMost(targetHWnd);
                        break;
                }
            }
        }

        /// <summary>
        /// Set in Excute and read by EnumThreadWindows while EnumWindows runs.
        /// </summary>
        private LanguageKey TargetWindow { get; set; }
        private string WindowClassName { get; set; }

        private string WindowName { get; set; }
        /// <summary>
        /// Zero means no process filter is applied.
        /// </summary>
        private int Pid { get; set; }

        private LanguageKey OnlyVisibleWindows { get; set; }
        private bool IsRegularMatch { get; set; }

        /// <summary>
        /// Callback for EnumWindows; returning true continues the walk and false stops it. Filters
        /// run in this order: visibility, class name, title, process id. The first mismatch skips
        /// the window, and a window passing all of them is added to Windows.
        /// </summary>
        private bool EnumThreadWindows(IntPtr hWnd, IntPtr lParam)
        {
            switch (this.OnlyVisibleWindows)
            {
                case LanguageKey.IsVisible:
                    if (!User32.IsWindowVisible(hWnd))
                    {
                        return true;
                    }
                    break;
            }

            if (!string.IsNullOrEmpty(this.WindowClassName))
            {
                var classNameString = new StringBuilder(256);
                User32.GetClassName(hWnd, classNameString, classNameString.Capacity);
                // With regular matching, Regex.IsMatch finds the pattern anywhere unless it is
                // anchored, so "Note" matches "Notepad". Without it, the comparison is an exact,
                // case-sensitive equality.
                if (IsRegularMatch)
                {
                    if (!Regex.IsMatch(classNameString.ToString(), this.WindowClassName))
                    {
                        return true;
                    }
                }
                else if (this.WindowClassName != classNameString.ToString())
                {
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(this.WindowName))
            {
                var titleString = new StringBuilder(256);
                User32.GetWindowText(hWnd, titleString, titleString.Capacity);
                if (IsRegularMatch)
                {
                    if (!Regex.IsMatch(titleString.ToString(), this.WindowName))
                    {
                        return true;
                    }
                }
                else if (this.WindowName != titleString.ToString())
                {
                    return true;
                }
            }

            if (this.Pid != 0)
            {
                User32.GetWindowThreadProcessId(hWnd, out var windowProcessId);
                if (this.Pid != windowProcessId)
                {
                    return true;
                }
            }
            Windows.Add(hWnd);

            // In AllAcquisitionStopAtFirst mode the walk ends after the first match, so Windows
            // holds at most one handle. The Windows mode collects every match.
            if (this.TargetWindow.Equals(LanguageKey.AllAcquisitionStopAtFirst))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Callback for EnumChildWindows. It collects only visible descendants and never stops the
        /// walk early.
        /// </summary>
        private bool EnumChildWindows(IntPtr hWnd, IntPtr lParam)
        {
            if (!User32.IsWindowVisible(hWnd))
            {
                return true;
            }
            SubWindows.Add(hWnd);
            return true;
        }

        /// <summary>
        /// Matches in the order EnumWindows reported them. Excute takes the first one as the
        /// target.
        /// </summary>
        private System.Collections.Generic.List<IntPtr> Windows { get; set; } = new System.Collections.Generic.List<IntPtr>();

        private System.Collections.Generic.List<IntPtr> SubWindows { get; set; } = new System.Collections.Generic.List<IntPtr>();
    }
}
