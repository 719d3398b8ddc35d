/*
 * Holds the pop-up trigger settings: seven flags for mouse-button press and long-press triggers, a
 * keyboard hot-key string, whether the hot-key input has focus, and the previous hot key. Each
 * notifying setter returns early when the value is unchanged, so setting the same value twice
 * raises only one notification. OldHotKey is the one member that stores silently, so writing it
 * changes nothing in a bound view. All fields start at their defaults: false for the flags and
 * null for both key strings.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.UserControls
{
    public class PopUpModel : NotifyPropertyChanged
    {
        /// <summary>
        /// The flags are independent, so nothing here stops MiddleDown and MiddleLongDown from both
        /// being true. Any rule that makes them exclusive has to be kept by the caller.
        /// </summary>
        private bool middleDown;
        private bool middleLongDown;
        private bool rightLongDown;
        private bool x1Down;
        private bool x1LongDown;
        private bool x2Down;
        private bool x2LongDown;
        /// <summary>
        /// Kept as plain text, not as a parsed key, and this class does no validation of its
        /// format.
        /// </summary>
        private string hotKey;
        private bool hotKeyIsFocus;
        private string oldHotKey;

        /// <summary>
        /// 鼠标中键按下
        /// </summary>
        public bool MiddleDown
        {
            get => middleDown;
            set
            {
                if (middleDown == value)
                {
                    return;
                }

                middleDown = value;
                OnPropertyChanged(nameof(MiddleDown));
            }
        }

        /// <summary>
        /// 鼠标中键长按
        /// </summary>
        public bool MiddleLongDown
        {
            get => middleLongDown;
            set
            {
                if (middleLongDown == value)
                {
                    return;
                }

                middleLongDown = value;
                OnPropertyChanged(nameof(MiddleLongDown));
            }
        }

        /// <summary>
        /// 鼠标右键长按
        /// </summary>
        public bool RightLongDown
        {
            get => rightLongDown;
            set
            {
                if (rightLongDown == value)
                {
                    return;
                }

                rightLongDown = value;
                OnPropertyChanged(nameof(RightLongDown));
            }
        }

        /// <summary>
        /// 鼠标X1按下
        /// </summary>
        public bool X1Down
        {
            get => x1Down;
            set
            {
                if (x1Down == value)
                {
                    return;
                }

                x1Down = value;
                OnPropertyChanged(nameof(X1Down));
            }
        }

        /// <summary>
        /// 鼠标X1长按
        /// </summary>
        public bool X1LongDown
        {
            get => x1LongDown;
            set
            {
                if (x1LongDown == value)
                {
                    return;
                }

                x1LongDown = value;
                OnPropertyChanged(nameof(X1LongDown));
            }
        }

        /// <summary>
        /// 鼠标X2按下
        /// </summary>
        public bool X2Down
        {
            get => x2Down;
            set
            {
                if (x2Down == value)
                {
                    return;
                }

                x2Down = value;
                OnPropertyChanged(nameof(X2Down));
            }
        }

        /// <summary>
        /// 鼠标X2长按
        /// </summary>
        public bool X2LongDown
        {
            get => x2LongDown;
            set
            {
                if (x2LongDown == value)
                {
                    return;
                }

                x2LongDown = value;
                OnPropertyChanged(nameof(X2LongDown));
            }
        }

        /// <summary>
        /// 触发键
        /// </summary>
        public string HotKey
        {
            get => hotKey;
            set
            {
                // Compared with string.Equals, so null and "" are different values, and moving
                // from the initial null to "" still notifies.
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
                // Only the focus state is stored and reported; the model itself does not react to
                // focus changes.
                if (hotKeyIsFocus == value)
                {
                    return;
                }

                hotKeyIsFocus = value;
                OnPropertyChanged(nameof(HotKeyIsFocus));
            }
        }

        /// <summary>
        /// 用户按下的旧热键字符串
        /// </summary>
        public string OldHotKey
        {
            // There is no equality check and no OnPropertyChanged call, so assigning it never
            // notifies a binding and leaves HotKey untouched.
            get => oldHotKey;
            set => oldHotKey = value;
        }

        public PopUpModel()
        {
        }
    }
}
