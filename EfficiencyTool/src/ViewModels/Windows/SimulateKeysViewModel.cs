/*
 * Backs the dialog that creates or edits one simulated input step: a hotkey, a wait time or a
 * text. Both constructors fill a SimulateKeysModel, and the editing one copies the step's content
 * into the field for its type. Both also attach a global keyboard hook whose KeyDown events build
 * the hotkey while its field has focus. SaveCmd checks only the field that matches the chosen
 * type. The window closes only through the commands, which set IsClose first so ClosingCmd does
 * not cancel.
 */
using System.ComponentModel;
using System.Linq;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.Windows;
using Stylet;
using WindowsInput;
using WindowsInput.Capture;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using Screen = Stylet.Screen;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    ///  模拟按键错做窗体VM
    /// </summary>
    public class SimulateKeysViewModel : ViewModelBase
    {
        #region 变量

        /// <summary>
        /// 创建按键模拟数据模型
        /// </summary>
        private SimulateKeysModel _SimulateKeys;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 构造函数 创建模拟按键
        /// </summary>
        public SimulateKeysViewModel()
        {
            // 初始化数据模型
            this.SimulateKeys = new SimulateKeysModel();

            // Key presses from anywhere reach the handler, which ignores them unless the hotkey
            // field has focus.
            Global.KeyboardAsync(true).KeyDown += KeyBoardKeyDownEvent;
        }

        /// <summary>
        /// 构造函数 编辑模拟按键
        /// </summary>
        public SimulateKeysViewModel(CreateBasicActionInputOrderInfo item)
        {
            // 初始化数据模型
            this.SimulateKeys = new SimulateKeysModel();

            // 设置按键输入类型
            this.SimulateKeys.ActionType = item.Type;

            // 设置数据
            switch (item.Type)
            {
                // Content goes only into the field for the step's type, so the other fields keep
                // their model defaults and an unlisted type copies nothing.
                case Common.Models.DataStructures.SimulateKeysType.HotKey:
                    this.SimulateKeys.HotKey = item.Content;
                    break;

                case Common.Models.DataStructures.SimulateKeysType.WaitTime:
                    this.SimulateKeys.WaitTime = item.Content;
                    break;

                case Common.Models.DataStructures.SimulateKeysType.Text:
                    this.SimulateKeys.Text = item.Content;
                    break;
            }

            Global.KeyboardAsync(true).KeyDown += KeyBoardKeyDownEvent;
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 模拟按键数据模型
        /// </summary>
        public SimulateKeysModel SimulateKeys
        {
            get { return this._SimulateKeys; }
            set
            {
                if (Equals(this._SimulateKeys, value))
                {
                    return;
                }

                this._SimulateKeys = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性

        #region 命令

        /// <summary>
        /// 保存按键模拟
        /// </summary>
        public void SaveCmd()
        {
            // On a validation failure, the method sets that field's error flag and returns,
            // leaving the window open. An empty value counts as an error, as does a flag the view
            // has already raised.
            if (Equals(Common.Models.DataStructures.SimulateKeysType.HotKey, this.SimulateKeys.ActionType))
            {
                // 错误热键判断
                if (string.IsNullOrEmpty(this.SimulateKeys.HotKey) || this.SimulateKeys.IsHotKeyError)
                {
                    this.SimulateKeys.IsHotKeyError = true;
                    return;
                }
            }
            if (Equals(Common.Models.DataStructures.SimulateKeysType.Text, this.SimulateKeys.ActionType))
            {
                // 错误文本构造
                if (string.IsNullOrEmpty(this.SimulateKeys.Text) || this.SimulateKeys.IsTextError)
                {
                    this.SimulateKeys.IsTextError = true;
                    return;
                }
            }
            if (Equals(Common.Models.DataStructures.SimulateKeysType.WaitTime, this.SimulateKeys.ActionType))
            {
                // 错误等待时间
                if (string.IsNullOrEmpty(this.SimulateKeys.WaitTime) || this.SimulateKeys.IsWaitTimeError)
                {
                    this.SimulateKeys.IsWaitTimeError = true;
                    return;
                }
            }
            // IsClose must be set before Close, otherwise ClosingCmd would cancel the close.
            this.SimulateKeys.IsClose = true;
            // Save passes true here, where CancelCmd passes false.
            this.Close(true);
        }

        /// <summary>
        /// 取消创建按键模拟
        /// </summary>
        public void CancelCmd()
        {
            this.SimulateKeys.IsClose = true;
            this.Close(false);
        }

        /// <summary>
        /// 关闭窗体方法
        /// </summary>
        public override void ClosedCmd()
        {
            this.SimulateKeys.IsClose = true;
            base.ClosedCmd();
        }

        /// <summary>
        /// 进行关闭之前取消关闭逻辑方法
        /// </summary>
        /// <param name="e">事件对象</param>
        public void ClosingCmd(CancelEventArgs e)
        {
            // While IsClose is false, any close not started by SaveCmd, CancelCmd or ClosedCmd is
            // cancelled.
            if (!this.SimulateKeys.IsClose)
            {
                e.Cancel = true;
            }
        }

        #endregion 命令

        #region 方法

        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件内容</param>
        private void KeyBoardKeyDownEvent(object sender, EventSourceEventArgs<KeyDown> e)
        {
            if (!this.SimulateKeys.HotKeyIsFocus)
            {
                return;
            }

            // The first recorded key becomes the whole hotkey.
            if (string.IsNullOrEmpty(this.SimulateKeys.HotKey))
            {
                this.SimulateKeys.HotKey = e.Data.Key.ToString();
                return;
            }

            // The recorded keys are recovered by splitting on the first character of the
            // separator.
            var hotKeys = this.SimulateKeys.HotKey.Split(Common.Models.Constants.GlobalConstant.HotkeySeparator.First()).ToList();
            // At most three keys are kept. With A and B recorded, C is appended, and after that
            // the count of three blocks further keys. A key that is already present is never added
            // twice.
            if (hotKeys.Count <= 2)
            {
                var key = e.Data.Key.ToString();
                if (!hotKeys.Contains(key))
                {
                    this.SimulateKeys.HotKey += $"{Common.Models.Constants.GlobalConstant.HotkeySeparator}{e.Data.Key}";
                }
            }
        }

        #endregion 方法
    }
}
