using System;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.Common.Delegates
{
    /// <summary>
    /// Hands the program's global input hooks on to whoever listens while it is open (key
    /// recording in the step editor, hotkey pickers).
    /// </summary>
    public static class ActionDelegate
    {
        public static EventHandler<EventSourceEventArgs<KeyDown>> Keyboard_KeyDown;
    }
}
