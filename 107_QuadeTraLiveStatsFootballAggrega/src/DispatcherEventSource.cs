/*
 * Adapts a Dispatcher to the IEventSource interface, so callers can subscribe to typed events
 * without depending on the dispatcher directly.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators
{
    public class DispatcherEventSource : IEventSource
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherEventSource(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Register<T>(object recipient, Action<T> handler, Func<T, bool> filter) where T : Event
        {
            // Passes recipient, handler and filter through unchanged, so the dispatcher alone
            // decides when the handler runs.
            _dispatcher.Register(recipient, handler, filter);
        }
    }
}
