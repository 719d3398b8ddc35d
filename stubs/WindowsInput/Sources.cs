// Stand-in for the WindowsInput library: keyboard event sources that raise the input they are fed.
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsInput.Events;
using WindowsInput.Native;

namespace WindowsInput.Events.Sources
{
    public class EventSourceEventArgs : EventArgs
    {
        public EventSourceEventArgs(object rawData)
        {
            RawData = rawData;
        }

        /// <summary>
        /// What the hook delivered (GlobalKeyboardEventSourceCallbackData for the keyboard).
        /// </summary>
        public object RawData { get; }

        /// <summary>
        /// Set to false to keep the input from other programs.
        /// </summary>
        public bool Next_Hook_Enabled { get; set; } = true;
    }

    public class EventSourceEventArgs<T> : EventSourceEventArgs
    {
        public EventSourceEventArgs(T data, object rawData) : base(rawData)
        {
            Data = data;
        }

        public T Data { get; }
    }

    public class GlobalKeyboardEventSourceCallbackData
    {
        public GlobalKeyboardEventSourceCallbackData(KeyboardHookStruct data)
        {
            Data = data;
        }

        public KeyboardHookStruct Data { get; }
    }

    public interface IKeyboardEventSource : IDisposable
    {
        bool Enabled { get; set; }

        event EventHandler<EventSourceEventArgs<KeyDown>> KeyDown;

        event EventHandler<EventSourceEventArgs<KeyUp>> KeyUp;

        event EventHandler EnabledChanged;
    }

    /// <summary>
    /// A keyboard source; Feed raises a key press or release as the global hook would.
    /// </summary>
    public class KeyboardEventSource : IKeyboardEventSource
    {
        private bool _enabled;

        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventSourceEventArgs<KeyDown>> KeyDown;

        public event EventHandler<EventSourceEventArgs<KeyUp>> KeyUp;

        public event EventHandler EnabledChanged;

        /// <summary>
        /// Raises the key event when enabled; returns false when a handler kept the key from
        /// other programs. A typed character comes as Packet with the character as scan code.
        /// </summary>
        public bool Feed(KeyCode key, bool isDown, bool injected = false, int scanCode = 0)
        {
            if (!Enabled) return true;
            var raw = new GlobalKeyboardEventSourceCallbackData(new KeyboardHookStruct
            {
                KeyCode = key,
                ScanCode = scanCode,
                Flags = injected ? KeyboardHookStructFlags.LLKHF_INJECTED : KeyboardHookStructFlags.None
            });
            EventSourceEventArgs args;
            if (isDown)
            {
                var down = new EventSourceEventArgs<KeyDown>(new KeyDown(key), raw);
                KeyDown?.Invoke(this, down);
                args = down;
            }
            else
            {
                var up = new EventSourceEventArgs<KeyUp>(new KeyUp(key), raw);
                KeyUp?.Invoke(this, up);
                args = up;
            }
            return args.Next_Hook_Enabled;
        }

        public void Dispose()
        {
            Enabled = false;
        }
    }

    public class KeyChordEventArgs : EventArgs
    {
        public KeyChordEventArgs(EventSourceEventArgs input, ChordClick chord)
        {
            Input = input;
            Chord = chord;
        }

        /// <summary>
        /// The key press that completed the chord.
        /// </summary>
        public EventSourceEventArgs Input { get; }

        public ChordClick Chord { get; }
    }

    /// <summary>
    /// Raises Triggered when every key of the chord is down, the last one just pressed.
    /// </summary>
    public class KeyChordEventSource
    {
        private readonly IKeyboardEventSource _keyboard;
        private readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private bool _enabled;

        public KeyChordEventSource(IKeyboardEventSource keyboard, ChordClick chord)
        {
            _keyboard = keyboard;
            Chord = chord;
            _keyboard.KeyDown += OnKeyDown;
            _keyboard.KeyUp += OnKeyUp;
            _keyboard.EnabledChanged += (s, e) =>
            {
                if (Reset_On_Parent_EnabledChanged) _down.Clear();
            };
        }

        public ChordClick Chord { get; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                _down.Clear();
            }
        }

        public bool Reset_On_Parent_EnabledChanged { get; set; } = true;

        public event EventHandler<KeyChordEventArgs> Triggered;

        private void OnKeyDown(object sender, EventSourceEventArgs<KeyDown> e)
        {
            if (!Enabled) return;
            _down.Add(e.Data.Key);
            if (Chord.Keys.Count > 0 && Chord.Keys.Contains(e.Data.Key) && Chord.Keys.All(_down.Contains))
            {
                Triggered?.Invoke(this, new KeyChordEventArgs(e, Chord));
            }
        }

        private void OnKeyUp(object sender, EventSourceEventArgs<KeyUp> e)
        {
            _down.Remove(e.Data.Key);
        }
    }
}
