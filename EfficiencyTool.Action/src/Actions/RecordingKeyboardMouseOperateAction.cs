/*
 * Opens the recording window as a modal dialog on the UI dispatcher, optionally starting the
 * recording right away. When the dialog returns true, the recorded keyboard and mouse operations
 * are stored as JSON.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using System;
using System.Linq;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Utils;

namespace EfficiencyTool.Action.Actions {
    public class RecordingKeyboardMouseOperateAction : ActionBase {
        public override ActionType ActionType => ActionType.录制键盘鼠标操作;

        public override void Excute() {
            var isThrowException = "True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.处理异常)?.Value?.ToString());
            var isAutoStart = "True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.是否自动启动)?.Value?.ToString());
            // With auto start, a notice is shown and the thread waits 2000 ms before the window
            // opens, so the notice comes two seconds ahead of recording.
            if (isAutoStart) {
                CommonUtil.ShowInfo("两秒后开始");
                System.Threading.Thread.Sleep(2000);
            }
            var viewModel = new RecordingKeyboardMouseOperateViewModel();
            viewModel.RecordingKeyboardMouseOperate.IsStart = isAutoStart;
            bool? result = null;
            // Send runs the dialog synchronously on the dispatcher, so result is assigned before
            // the outputs below read it.
            Stylet.Execute.Dispatcher.Send(() => {
                result = ViewModelBase.WindowManger.ShowDialog(viewModel);
            });
            foreach (var item in OutputVariables) {
                switch (item.Type) {
                    case LanguageKey.是否成功:
                        // The flag is the dialog's nullable result, so it can be true, false or
                        // null.
                        item.Value = result;
                        break;
                    case LanguageKey.键盘鼠标操作:
                        if (object.Equals(true, result)) {
                            item.Value = JsonUtil.ObjectToJson(viewModel.RecordingKeyboardMouseOperate.KeyboardMouseOperates);
                        }
                        break;
                }
            }
        }
    }
}
