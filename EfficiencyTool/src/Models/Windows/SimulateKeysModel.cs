/*
 * Holds the input state of the simulated-keys editing window: the chosen SimulateKeysType, the
 * hot-key, text and wait-time inputs, hot-key focus, one error flag per input, and a close flag.
 * Every member notifies on change and skips notification when the new value equals the old one.
 * The error flags are only stored here; nothing in this class validates the inputs, so outside
 * code must set them. The constructor gives HotKey an empty string and WaitTime the text "100",
 * and leaves Text null.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.Windows
{
    public class SimulateKeysModel : NotifyPropertyChanged
    {
        private EfficiencyTool.Common.Models.DataStructures.SimulateKeysType actionType;
        private string hotKey;
        private bool hotKeyIsFocus;
        private string text;
        /// <summary>
        /// Held as the typed string, not as a number. It is not parsed here, so non-numeric or
        /// negative text is kept as it is, and IsWaitTimeError is the place to record a bad value.
        /// </summary>
        private string waitTime;
        private bool isHotKeyError;
        private bool isTextError;
        private bool isWaitTimeError;
        private bool isClose;

        /// <summary>
        /// 按键类型
        /// </summary>
        public EfficiencyTool.Common.Models.DataStructures.SimulateKeysType ActionType
        {
            get => actionType;
            set
            {
                if (actionType == value)
                {
                    return;
                }

                actionType = value;
                OnPropertyChanged(nameof(ActionType));
            }
        }

        /// <summary>
        /// 热键
        /// </summary>
        public string HotKey
        {
            get => hotKey;
            set
            {
                if (string.Equals(hotKey, value))
                {
                    return;
                }

                hotKey = value;
                OnPropertyChanged(nameof(HotKey));
            }
        }

        /// <summary>
        /// 热键是否被聚焦
        /// </summary>
        public bool HotKeyIsFocus
        {
            get => hotKeyIsFocus;
            set
            {
                if (hotKeyIsFocus == value)
                {
                    return;
                }

                hotKeyIsFocus = value;
                OnPropertyChanged(nameof(HotKeyIsFocus));
            }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                // Text starts null, so setting it to "" counts as a change and notifies. HotKey
                // behaves differently because it starts at "".
                if (string.Equals(text, value))
                {
                    return;
                }

                text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// 等待时间
        /// </summary>
        public string WaitTime
        {
            get => waitTime;
            set
            {
                if (string.Equals(waitTime, value))
                {
                    return;
                }

                waitTime = value;
                OnPropertyChanged(nameof(WaitTime));
            }
        }

        /// <summary>
        /// 热键是否输入格式错误
        /// </summary>
        public bool IsHotKeyError
        {
            get => isHotKeyError;
            set
            {
                if (isHotKeyError == value)
                {
                    return;
                }

                isHotKeyError = value;
                OnPropertyChanged(nameof(IsHotKeyError));
            }
        }

        /// <summary>
        /// 文本是否输入格式错误
        /// </summary>
        public bool IsTextError
        {
            get => isTextError;
            set
            {
                if (isTextError == value)
                {
                    return;
                }

                isTextError = value;
                OnPropertyChanged(nameof(IsTextError));
            }
        }

        /// <summary>
        /// 等待时间是否输入格式错误
        /// </summary>
        public bool IsWaitTimeError
        {
            get => isWaitTimeError;
            set
            {
                if (isWaitTimeError == value)
                {
                    return;
                }

                isWaitTimeError = value;
                OnPropertyChanged(nameof(IsWaitTimeError));
            }
        }

        /// <summary>
        /// 监听关闭窗口
        /// </summary>
        public bool IsClose
        {
            get => isClose;
            set
            {
                // Works as a one-way signal through the notification. Setting it to true twice
                // notifies only the first time, so it must go back to false before it can signal
                // again.
                if (isClose == value)
                {
                    return;
                }

                isClose = value;
                OnPropertyChanged(nameof(IsClose));
            }
        }

        public SimulateKeysModel()
        {
            hotKey = "";
            waitTime = "100";
        }
    }
}
