using System;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.Common.Delegates
{
    /// <summary>
    /// The global keyboard and mouse events, passed on by the input hooks to whoever listens.
    /// </summary>
    public static class ActionDelegate
    {
        public static EventHandler<EventSourceEventArgs<KeyDown>> Keyboard_KeyDown;

        public static EventHandler<EventSourceEventArgs<KeyUp>> Keyboard_KeyUp;

        public static EventHandler<EventSourceEventArgs<ButtonDown>> Mouse_ButtonDown;

        public static EventHandler<EventSourceEventArgs<ButtonUp>> Mouse_ButtonUp;

        public static EventHandler<EventSourceEventArgs<ButtonScroll>> Mouse_ButtonScroll;
    }
}
