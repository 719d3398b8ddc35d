// Stand-in for the WindowsInput library: the mouse event source, which raises the input it is fed,
// and the global capture that hands out the keyboard and mouse sources.
using System;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace WindowsInput.Events
{
    public class ButtonDown
    {
        public ButtonDown(ButtonCode button)
        {
            Button = button;
        }

        public ButtonCode Button { get; }
    }

    public class ButtonUp
    {
    }

    /// <summary>
    /// A wheel turn: a positive offset away from the user, a negative one toward.
    /// </summary>
    public class ButtonScroll
    {
        public ButtonScroll(int offset)
        {
            Offset = offset;
        }

        public int Offset { get; }
    }

    public class MouseMove
    {
    }
}

namespace WindowsInput.Native
{
    /// <summary>
    /// The low-level hook record of a mouse event.
    /// </summary>
    public struct MouseInput
    {
        public int X;
        public int Y;
    }
}

namespace WindowsInput.Events.Sources
{
    public class EnabledChangedEventArgs : EventArgs
    {
        public EnabledChangedEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        public bool NewValue { get; }
    }

    public interface IMouseEventSource : IDisposable
    {
        bool Enabled { get; set; }

        event EventHandler<EventSourceEventArgs<ButtonDown>> ButtonDown;

        event EventHandler<EventSourceEventArgs<ButtonUp>> ButtonUp;

        event EventHandler<EventSourceEventArgs<ButtonScroll>> ButtonScroll;

        event EventHandler<EventSourceEventArgs<MouseMove>> Moved;

        event EventHandler<EnabledChangedEventArgs> EnabledChanged;
    }

    /// <summary>
    /// A mouse source; the Feed methods raise a button, wheel or move event as the global hook
    /// would, and answer false when a handler kept the input from other programs.
    /// </summary>
    public class MouseEventSource : IMouseEventSource
    {
        private bool _enabled;

        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, new EnabledChangedEventArgs(value));
            }
        }

        public event EventHandler<EventSourceEventArgs<ButtonDown>> ButtonDown;

        public event EventHandler<EventSourceEventArgs<ButtonUp>> ButtonUp;

        public event EventHandler<EventSourceEventArgs<ButtonScroll>> ButtonScroll;

        public event EventHandler<EventSourceEventArgs<MouseMove>> Moved;

        public event EventHandler<EnabledChangedEventArgs> EnabledChanged;

        public bool FeedButton(ButtonCode button, bool isDown)
        {
            if (!Enabled) return true;
            EventSourceEventArgs args;
            if (isDown)
            {
                var down = new EventSourceEventArgs<ButtonDown>(new ButtonDown(button), null);
                ButtonDown?.Invoke(this, down);
                args = down;
            }
            else
            {
                var up = new EventSourceEventArgs<ButtonUp>(new ButtonUp(), null);
                ButtonUp?.Invoke(this, up);
                args = up;
            }
            return args.Next_Hook_Enabled;
        }

        public bool FeedScroll(int offset)
        {
            if (!Enabled) return true;
            var args = new EventSourceEventArgs<ButtonScroll>(new ButtonScroll(offset), null);
            ButtonScroll?.Invoke(this, args);
            return args.Next_Hook_Enabled;
        }

        public bool FeedMove(int x, int y)
        {
            if (!Enabled) return true;
            var raw = new EventSourceEventArgs<Native.MouseInput>(new Native.MouseInput { X = x, Y = y }, null);
            var args = new EventSourceEventArgs<MouseMove>(new MouseMove(), raw);
            Moved?.Invoke(this, args);
            return args.Next_Hook_Enabled;
        }

        public void Dispose()
        {
            Enabled = false;
        }
    }
}

namespace WindowsInput.Capture
{
    /// <summary>
    /// The global hooks: each call hands out a new, enabled source. No device is hooked here, so a
    /// source raises only what it is fed.
    /// </summary>
    public static class Global
    {
        public static IKeyboardEventSource KeyboardAsync(bool captureOnly = false)
        {
            return new KeyboardEventSource { Enabled = true };
        }

        public static IMouseEventSource MouseAsync(bool captureOnly = false)
        {
            return new MouseEventSource { Enabled = true };
        }
    }
}
