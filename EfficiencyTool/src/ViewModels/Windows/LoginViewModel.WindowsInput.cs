using EfficiencyTool.Common.Models.Variables;
using WindowsInput.Capture;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class LoginViewModel
    {
        /// <summary>
        /// Starts the global keyboard and mouse hooks, hands their events to this view model's
        /// handlers and registers the fixed chords: F8 aborts a running action, Ctrl+V moves cut
        /// files in Explorer, Alt+Tab refreshes the current application. Escape hides the panel; its
        /// chord is kept on the panel's model, apart from the listeners a re-initialisation turns
        /// off.
        /// </summary>
        public void WindowsInputInitialization()
        {
            GlobalVariable.Keyboard = Global.KeyboardAsync();
            GlobalVariable.Mouse = Global.MouseAsync();

            GlobalVariable.Keyboard.KeyDown += Keyboard_KeyDown;
            GlobalVariable.Keyboard.KeyUp += Keyboard_KeyUp;
            GlobalVariable.Mouse.Moved += Mouse_Moved;
            GlobalVariable.Mouse.ButtonDown += Mouse_ButtonDown;
            GlobalVariable.Mouse.ButtonUp += Mouse_ButtonUp;
            GlobalVariable.Mouse.ButtonScroll += Mouse_ButtonScroll;
            GlobalVariable.Mouse.EnabledChanged += Mouse_EnabledChanged;

            AddChordListener("F8", F8_Triggered, KeyCode.F8);
            AddChordListener("CtrlV", CtrlV_Triggered, KeyCode.Control, KeyCode.V);
            AddChordListener("AltTab", AltTab_Triggered, KeyCode.Alt, KeyCode.Tab);
            Main.Main.ListenerEscape = Chord(CloseActionExecute, KeyCode.Escape);
        }

        /// <summary>
        /// Registers the QuickLaunch chord under its key name, the name the settings use for it; a
        /// chord already registered for that key is switched on again.
        /// </summary>
        public void ListenerTriggered(KeyCode keyCode)
        {
            if (GlobalVariable.Listener.TryGetValue(keyCode.ToString(), out var listener))
            {
                listener.Enabled = true;
                return;
            }

            AddChordListener(keyCode.ToString(), QuickLaunch_Triggered, keyCode);
        }

        private void AddChordListener(string name, System.Action<IKeyboardEventSource, object, KeyChordEventArgs> handler, params KeyCode[] keyCodes)
        {
            GlobalVariable.Listener[name] = Chord(handler, keyCodes);
        }

        private KeyChordEventSource Chord(System.Action<IKeyboardEventSource, object, KeyChordEventArgs> handler, params KeyCode[] keyCodes)
        {
            var chord = new KeyChordEventSource(GlobalVariable.Keyboard, new ChordClick(keyCodes));
            chord.Triggered += (x, y) => handler(GlobalVariable.Keyboard, x, y);
            chord.Enabled = true;
            return chord;
        }
    }
}
