// Stand-in for the WindowsInput library: simulated input is fed to Simulate.Target (marked as
// injected) instead of the operating system.
using System.Collections.Generic;
using System.Threading;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace WindowsInput
{
    public static class Simulate
    {
        /// <summary>
        /// Where simulated keys go; none when null.
        /// </summary>
        public static KeyboardEventSource Target { get; set; }

        public static EventBuilder Events()
        {
            return new EventBuilder();
        }
    }

    public class EventBuilder
    {
        private readonly List<System.Action> _steps = new List<System.Action>();

        public EventBuilder Hold(params KeyCode[] keys)
        {
            foreach (var key in keys) _steps.Add(() => Simulate.Target?.Feed(key, true, true));
            return this;
        }

        public EventBuilder Release(params KeyCode[] keys)
        {
            foreach (var key in keys) _steps.Add(() => Simulate.Target?.Feed(key, false, true));
            return this;
        }

        public EventBuilder Click(params KeyCode[] keys)
        {
            Hold(keys);
            var reversed = new List<KeyCode>(keys);
            reversed.Reverse();
            return Release(reversed.ToArray());
        }

        /// <summary>
        /// Types the text: each character is pressed and released as a Packet key.
        /// </summary>
        public EventBuilder Click(string text)
        {
            foreach (var c in text)
            {
                _steps.Add(() => Simulate.Target?.Feed(KeyCode.Packet, true, true, c));
                _steps.Add(() => Simulate.Target?.Feed(KeyCode.Packet, false, true, c));
            }
            return this;
        }

        public EventBuilder Wait(int milliseconds)
        {
            _steps.Add(() => Thread.Sleep(milliseconds));
            return this;
        }

        public void Invoke()
        {
            _steps.ForEach(x => x());
        }
    }
}
