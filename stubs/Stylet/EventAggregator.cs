// Stand-in for the Stylet MVVM library (not served by NuGet here): the members this project calls.
using System.Collections.Generic;
using System.Linq;

namespace Stylet
{
    public interface IHandle
    {
    }

    public interface IHandle<in TMessageType> : IHandle
    {
        void Handle(TMessageType message);
    }

    public interface IEventAggregator
    {
        void Subscribe(IHandle handler, params string[] channels);

        void Unsubscribe(IHandle handler, params string[] channels);

        void Publish(object message, params string[] channels);
    }

    /// <summary>
    /// Hands each published message to the subscribers of its channels whose IHandle&lt;T&gt;
    /// accepts it. A subscription or publication without a channel uses the default channel.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        public const string DefaultChannel = "DefaultChannel";

        /// <summary>
        /// Handlers are held strongly here, so a subscriber stays alive until it unsubscribes;
        /// Stylet's EventAggregator holds weak references.
        /// </summary>
        private readonly List<KeyValuePair<IHandle, string>> _subscriptions = new List<KeyValuePair<IHandle, string>>();

        public void Subscribe(IHandle handler, params string[] channels)
        {
            lock (_subscriptions)
            {
                foreach (var channel in Channels(channels))
                {
                    if (!_subscriptions.Any(x => x.Key == handler && x.Value == channel))
                    {
                        _subscriptions.Add(new KeyValuePair<IHandle, string>(handler, channel));
                    }
                }
            }
        }

        public void Unsubscribe(IHandle handler, params string[] channels)
        {
            lock (_subscriptions)
            {
                var all = channels == null || channels.Length == 0;
                _subscriptions.RemoveAll(x => x.Key == handler && (all || channels.Contains(x.Value)));
            }
        }

        public void Publish(object message, params string[] channels)
        {
            List<IHandle> handlers;
            lock (_subscriptions)
            {
                var wanted = Channels(channels);
                handlers = _subscriptions.Where(x => wanted.Contains(x.Value)).Select(x => x.Key).Distinct().ToList();
            }
            foreach (var handler in handlers)
            {
                foreach (var type in handler.GetType().GetInterfaces())
                {
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IHandle<>) &&
                        type.GetGenericArguments()[0].IsInstanceOfType(message))
                    {
                        type.GetMethod("Handle").Invoke(handler, new[] { message });
                    }
                }
            }
        }

        private static string[] Channels(string[] channels)
        {
            return channels == null || channels.Length == 0 ? new[] { DefaultChannel } : channels;
        }
    }
}
