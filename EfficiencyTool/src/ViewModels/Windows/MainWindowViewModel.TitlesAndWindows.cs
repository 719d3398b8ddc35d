/*
 * Supplies localized tool titles and small window-management helpers for the main window view
 * model. GetTitle reads the configured language from LanguageUtil and maps known English titles to
 * Simplified or Traditional Chinese text, otherwise returning the input unchanged. The error
 * helpers each show a fixed localized error toast through Notifier. LoadMainPage copies the
 * window's device transform into GlobalVariable scale factors. The close helpers shut the
 * settings, action library and expiration reminder screens only while they are active, and close
 * every open create-action window.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Models.Windows;
using GongSolutions.Wpf.DragDrop;
using Stylet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ToastNotifications.Core;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel : ViewModelBase, IHandle<Dictionary<string, object>>, IDropTarget
    {
        public string GetTitle(string title)
        {
            // The language value is read again for the zh-TW check below, so both branches use the
            // current setting; any other language, or a title outside the cases, falls through to
            // the final return.
            if ("zh-CN".Equals(LanguageUtil.GetValue(LanguageKey.language)))
            {
                switch (title)
                {
                    case "QR Code":
                        return "二维码工具";
                    case "Notepad":
                        return "记事本";
                    case "MS Paint":
                        return "画图";
                    case "User Manual":
                        return "入门教学";
                    case "Pushpin":
                        return "置顶";
                    case "Calculator":
                        return "计算器";
                    case "Resource Manager":
                        return "文件资源管理器";
                    case "Uninstall":
                        return "卸载程序";
                    case "Display Desktop":
                        return "显示桌面";
                    case "Pricing":
                        return "查看价格";
                    case "Close Window":
                        return "关闭窗口";
                    case "Task Manager":
                        return "任务管理器";
                    case "Cancel Shutdown":
                        return "取消自动关机";
                    case "Homepage":
                        return "产品主页";
                    case "Shutdown":
                        return "N秒后自动关机";
                    case "Screenshot":
                        return "截图";
                }
            }
            else if ("zh-TW".Equals(LanguageUtil.GetValue(LanguageKey.language)))
            {
                switch (title)
                {
                    case "QR Code":
                        return "二維碼工具";
                    case "Notepad":
                        return "記事本";
                    case "MS Paint":
                        return "畫圖";
                    case "User Manual":
                        return "入門教學";
                    case "Pushpin":
                        return "置頂";
                    case "Calculator":
                        return "計算器";
                    case "Resource Manager":
                        return "文件資源管理器";
                    case "Uninstall":
                        return "卸載程序";
                    case "Display Desktop":
                        return "顯示桌面";
                    case "Pricing":
                        return "查看價格";
                    case "Close Window":
                        return "關閉窗口";
                    case "Task Manager":
                        return "任務管理器";
                    case "Cancel Shutdown":
                        return "取消自動關機";
                    case "Homepage":
                        return "產品主頁";
                    case "Shutdown":
                        return "N秒後自動關機";
                    case "Screenshot":
                        return "截圖";
                }
            }

            // English, unmatched or non-Chinese-language titles come back as given, e.g.
            // GetTitle("Foo") under zh-CN yields "Foo".
            return title;
        }

        private void CreateMainProgramActionError()
        {
            Notifier.ShowError(LanguageKey.ActionError, null);
        }        
        private void CreateActionError()
        {
            Notifier.ShowError(LanguageKey.ActionErrorOne, null);
        }

        /// <summary>
        /// 关闭设置窗口
        /// </summary>
        private void CloseSetWindowCmd()
        {
            // Closing only when Active skips a settings screen that is null or not currently
            // shown.
            if (Set != null && Set.ScreenState == ScreenState.Active)
            {
                Set.Close();
            }
        }

        /// <summary>
        /// 显示通知
        /// </summary>
        private void ResolutionLesser()
        {
            Notifier.ShowError(LanguageKey.ResolutionLesserError, null);
        }

        /// <summary>
        /// 显示通知
        /// </summary>
        private void NotBelongsThenFamily()
        {
            Notifier.ShowError(LanguageKey.NotBelongsThenFamily, null);
        }

        private void LoadMainPage()
        {
            if (this.View != null)
            {
                // FromVisual returns null when the window has no presentation source yet, such as
                // before it is shown, and the scale factors are then left as they were.
                PresentationSource presentationSource = PresentationSource.FromVisual(this.View as Window);
                if (presentationSource != null)
                {
                    // M11 and M22 are the horizontal and vertical device-pixels-per-unit factors;
                    // at 150% display scaling both are 1.5.
                    GlobalVariable.ProportionX = presentationSource.CompositionTarget.TransformToDevice.M11;
                    GlobalVariable.ProportionY = presentationSource.CompositionTarget.TransformToDevice.M22;
                }
            }
        }


        /// <summary>
        /// 关闭所有操作的弹出窗口
        /// </summary>
        private void CloseAllCreateActionWindow()
        {
            // The loop re-reads First on each pass, so it ends only because each Close removes
            // that window from CreateBasicActions.
            while (Main.CreateBasicActions.Count > 0)
            {
                Main.CreateBasicActions.First().Close();
            }
        }

        /// <summary>
        /// 关闭动作库窗口
        /// </summary>
        private void CloseActionLibraryWindowCmd()
        {
            // Same active-state guard as the settings window, so a null or inactive library screen
            // is skipped.
            if (ActionLibrary != null && ActionLibrary.ScreenState == ScreenState.Active)
            {
                ActionLibrary.Close();
            }
        }

        /// <summary>
        /// 关闭到期提醑窗口
        /// </summary>
        private void CloseExpirationReminderCmd()
        {
            if (ExpirationReminder != null && ExpirationReminder.ScreenState == ScreenState.Active)
            {
                ExpirationReminder.Close();
            }
        }
    }
}
