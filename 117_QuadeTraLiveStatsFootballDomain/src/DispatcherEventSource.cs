/*
 * Exposes an EventDispatcher through the IEventSource interface, forwarding each subscription to
 * it unchanged.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain
{
    public class DispatcherEventSource : IEventSource
    {
        readonly EventDispatcher eventDispatcher;

        public DispatcherEventSource(EventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        /// <summary>
        /// Recipient, handler and filter pass straight through, and this class keeps no state
        /// besides the dispatcher.
        /// </summary>
        public void Register<T>(object recipient, System.Action<T> handler, System.Func<T, bool> filter) where T : DataContracts.Events.Event
        {
            eventDispatcher.Register<T>(recipient, handler, filter);
        }
    }
}
