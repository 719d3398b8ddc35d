// Stand-in for the Stylet MVVM library (not served by NuGet here): the members this project calls.
using System;

namespace Stylet
{
    public interface IDispatcher
    {
        void Send(Action action);

        bool IsCurrent { get; }
    }

    /// <summary>
    /// Runs work on the UI thread. Until an application hands in its dispatcher, work runs at once on
    /// the calling thread.
    /// </summary>
    public static class Execute
    {
        private class SynchronousDispatcher : IDispatcher
        {
            public void Send(Action action) => action();

            public bool IsCurrent => true;
        }

        public static IDispatcher Dispatcher { get; set; } = new SynchronousDispatcher();

        public static void OnUIThreadSync(Action action)
        {
            if (Dispatcher.IsCurrent)
            {
                action();
            }
            else
            {
                Dispatcher.Send(action);
            }
        }
    }
}
