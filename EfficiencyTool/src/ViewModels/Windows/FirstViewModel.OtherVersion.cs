/*
 * Steps through a paged first-run view and, when finished, hands control on based on global event
 * state. FinishedCmd forces FinishFirstPage onto the UI dispatcher. If
 * QuickerInitializationCompleted is not in the event list, Open is called. Otherwise
 * FirstPageCompleted is processed and removed, and the window may be hidden. The configuration is
 * written in both cases.
 */
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Events;
using EfficiencyTool.Common;
using System.Runtime.CompilerServices;
using EfficiencyTool.Common.Global;

namespace EfficiencyTool.ViewModels.Windows
{
    public class FirstViewModel : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirstViewModel()
        {
        }

        /// <summary>
        /// Starts at 0; BackCmd and NextStepCmd each shift it by one, with no clamping here.
        /// </summary>
        public int Page { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 0;
        /// <summary>
        /// 登陆
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoginCmd()
        {
        }
        /// <summary>
        /// 上一步
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BackCmd() => Page--;
        /// <summary>
        /// 下一页
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NextStepCmd() => Page++;

        /// <summary>
        /// 页面跳转结束
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinishedCmd()
        {
            // Invoke is synchronous, so a caller off the UI thread waits until FinishFirstPage has
            // run.
            if (DispatcherHelper.UIDispatcher.CheckAccess())
                FinishFirstPage();
            else
                DispatcherHelper.UIDispatcher.Invoke(FinishFirstPage);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishFirstPage()
        {
            if (!EventHandlerManager.Instance.EventList.Contains(Common.Global.GlobalEvent.QuickerInitializationCompleted))
            {
                Open();
            }
            else
            {
                EventHandlerManager.Instance.Process(Common.Global.GlobalEvent.FirstPageCompleted);
                // Process comes before RemoveEvent, so the event is handled first and then dropped
                // from the manager.
                EventHandlerManager.Instance.RemoveEvent(Common.Global.GlobalEvent.FirstPageCompleted);
                if (EventHandlerManager.Instance.EventList.Contains(Common.Global.GlobalEvent.QuickerInitializationCompleted))
                {
                    // The view is hidden only when the HideMainWindow setting is on; otherwise it
                    // stays visible.
                    if (ConfigurationManager.Current.HideMainWindow)
                        View.Hide();
                }

            }
            // Runs after both branches and persists the current configuration.
            ConfigurationManager.Current.Write();
        }


    }
}
