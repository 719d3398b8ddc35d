/*
 * Holds the state of a keyboard and mouse recording: the list of captured operations, whether
 * recording has started, a playback speed and a click-detection timestamp. Only
 * KeyboardMouseOperates and IsStart notify on change. Speed and Timestamp are plain properties,
 * and Speed starts at 1.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Models.Windows
{
    public class RecordingKeyboardMouseOperateModel: NotifyPropertyChanged
    {
        /// <summary>
        /// 键盘鼠标操作
        /// </summary>
        private List<KeyboardMouseOperateInfo> _keyboardMouseOperates = new List<KeyboardMouseOperateInfo>();
        /// <summary>
        /// A plain List raises no events of its own. Items added to it stay invisible to listeners
        /// until a different list instance is assigned.
        /// </summary>
        public List<KeyboardMouseOperateInfo> KeyboardMouseOperates
        {
            get => _keyboardMouseOperates;
            set
            {
                if (Equals(_keyboardMouseOperates, value)) return;
                _keyboardMouseOperates = value;
                OnPropertyChanged(nameof(KeyboardMouseOperates));
            }
        }

        /// <summary>
        /// 开始录制
        /// </summary>
        private bool _isStart;
        public bool IsStart
        {
            get => _isStart;
            set
            {
                if (_isStart == value) return;
                _isStart= value;
                OnPropertyChanged(nameof(IsStart));
            }
        }

        /// <summary>
        /// 播放速度
        /// </summary>
        public int Speed { get; set; } = 1;

        /// <summary>
        /// 鼠标点击检测时间
        /// </summary>
        public long Timestamp { get; set; }
    }
}
