using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Control.Utils;
using ToastNotifications.Core;
using Xunit;

namespace EfficiencyTool.Tests.Control
{
    public class ToastTests
    {
        [WpfFact]
        public void ToastsCarryTheMessageIconAndColoursOfTheirKind()
        {
            // Under zh-CN, the text for LanguageKey.language is "zh-CN", which the error toast
            // shows as its message.
            LanguageUtil.SetCurrentLanguage("zh-CN", false);
            var shown = ShownOnAUiThread(() => new[]
            {
                CommonUtil.ShowSuccess("Saved", "open"),
                CommonUtil.ShowError(LanguageKey.language),
                CommonUtil.ShowWarn(LanguageKey.SuspendFunction),
            });

            var success = Assert.IsType<CustomGlobalNotification>(shown[0]);
            Assert.Equal("Saved", success.Message);
            Assert.Equal(IconType.Success, success.IconType);
            Assert.Equal("open", success.Command);
            Assert.Equal("#8BD06B", success.Background);
            var error = Assert.IsType<CustomGlobalNotification>(shown[1]);
            Assert.Equal("zh-CN", error.Message);
            Assert.Equal(IconType.Error, error.IconType);
            Assert.Equal("#F95353", error.Background);
            var warn = Assert.IsType<CustomGlobalNotification>(shown[2]);
            Assert.Equal(IconType.Warn, warn.IconType);
            Assert.Equal("#FD9244", warn.Foreground);
        }

        /// <summary>
        /// Toasts need an STA thread with a running dispatcher. The frame keeps it pumping until
        /// every toast task is done.
        /// </summary>
        private static NotificationBase[] ShownOnAUiThread(Func<Task<NotificationBase>[]> show)
        {
            NotificationBase[] shown = null;
            var thread = new Thread(() =>
            {
                var frame = new DispatcherFrame();
                Task.WhenAll(show()).ContinueWith(t =>
                {
                    shown = t.Result;
                    frame.Continue = false;
                });
                Dispatcher.PushFrame(frame);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Bounded, so a toast that never completes fails the test instead of hanging it.
            Assert.True(thread.Join(TimeSpan.FromSeconds(20)));
            return shown;
        }
    }
}
