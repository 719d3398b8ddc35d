/*
 * Holds the per-instance state of the key-wait action: the current run's chord listeners, the two
 * keystroke-filter options and the key captured by the trigger handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using WindowsInput.Native;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Control.Windows;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 等待按键操作，等待按键
    /// </summary>
    public partial class WaitKeystrokeAction : ActionBase
    {
        public ConcurrentDictionary<string, bool> WaitingKeystrokes { get; set; } =
            new ConcurrentDictionary<string, bool>();

        public ConcurrentDictionary<string, bool> ModifierKeys { get; set; } = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// Filled by CreateListener and emptied after each wait, once every listener is disabled.
        /// </summary>
        public List<KeyChordEventSource> Events { get; set; } = new List<KeyChordEventSource>();

        /// <summary>
        /// Both options are set from the inputs on each run and read by the trigger handler.
        /// </summary>
        public bool IgnoreSimulatedKeystrokes { get; set; }

        public bool InterceptsRawKeystrokeEvents { get; set; }

        /// <summary>
        /// 是否接受到了按键
        /// </summary>
        public bool IsDown { get; set; }

        /// <summary>
        /// Written by the trigger handler from the chord's last key and copied to the outputs.
        /// </summary>
        public string KeyName { get; set; }
        public int KeyValue { get; set; }
    }
}
