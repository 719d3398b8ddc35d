using System;
using System.Collections.Generic;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using WindowsInput;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// Records the keys pressed on the global keyboard while started, and plays a recording back
    /// at the model's speed.
    /// </summary>
    public class RecordingKeyboardMouseOperateViewModel : ViewModelBase
    {
        public RecordingKeyboardMouseOperateModel RecordingKeyboardMouseOperate { get; } = new RecordingKeyboardMouseOperateModel();

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            if (RecordingKeyboardMouseOperate.IsStart)
            {
                StartCmd();
            }
        }

        public void StartCmd()
        {
            RecordingKeyboardMouseOperate.KeyboardMouseOperates = new List<KeyboardMouseOperateInfo>();
            RecordingKeyboardMouseOperate.Timestamp = DateTime.Now.ToTimestamp(TimestampEnum.Millisecond);
            RecordingKeyboardMouseOperate.IsStart = true;
            if (GlobalVariable.Keyboard != null)
            {
                GlobalVariable.Keyboard.KeyDown += OnKeyDown;
                GlobalVariable.Keyboard.KeyUp += OnKeyUp;
            }
        }

        /// <summary>
        /// Ends the recording and closes the window with true.
        /// </summary>
        public void StopCmd()
        {
            Stop();
            RequestClose(true);
        }

        public void PlayCmd()
        {
            var events = Simulate.Events();
            foreach (var item in RecordingKeyboardMouseOperate.KeyboardMouseOperates ?? new List<KeyboardMouseOperateInfo>())
            {
                events.Wait(item.Delay / Math.Max(1, RecordingKeyboardMouseOperate.Speed));
                var key = item.Key.ToKeyCode();
                if (item.Operate == nameof(KeyDown))
                {
                    events.Hold(key);
                }
                else if (item.Operate == nameof(KeyUp))
                {
                    events.Release(key);
                }
            }
            events.Invoke();
        }

        protected override void OnClose()
        {
            Stop();
            base.OnClose();
        }

        private void Stop()
        {
            RecordingKeyboardMouseOperate.IsStart = false;
            if (GlobalVariable.Keyboard != null)
            {
                GlobalVariable.Keyboard.KeyDown -= OnKeyDown;
                GlobalVariable.Keyboard.KeyUp -= OnKeyUp;
            }
        }

        private void OnKeyDown(object sender, EventSourceEventArgs<KeyDown> e)
        {
            Add(nameof(KeyDown), e.Data.Key);
        }

        private void OnKeyUp(object sender, EventSourceEventArgs<KeyUp> e)
        {
            Add(nameof(KeyUp), e.Data.Key);
        }

        private void Add(string operate, KeyCode key)
        {
            var now = DateTime.Now.ToTimestamp(TimestampEnum.Millisecond);
            RecordingKeyboardMouseOperate.KeyboardMouseOperates.Add(new KeyboardMouseOperateInfo
            {
                Operate = operate,
                Key = key.ToString(),
                Delay = (int)(now - RecordingKeyboardMouseOperate.Timestamp)
            });
            RecordingKeyboardMouseOperate.Timestamp = now;
        }
    }
}
