/*
 * Replays a stored collection of events synchronously through the bootstrap events (started, one
 * Bootstrapping per event, a last-event check, finished, complete). Separately, PublishEvent hands
 * single events straight to registered handlers, highest priority first. Registration only marks
 * the handler list as unsorted, and the next PublishEvent re-sorts it. No member takes a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    /// <summary>
    /// Fires all events supplied in the constructor at the time
    /// of calling <see cref="Bootstrap(string)"/>, and never publishes any on the live event
    /// stream (<see cref="Start"/> has no effect). <see cref="Stop"/> also has no effect. Therefore
    /// all events will have been published to handlers by the time
    /// <see cref="Bootstrap(string)"/> has exited.
    /// </summary>
    public sealed class InMemoryEventStreamSubscriber : IEventStreamSubscriber
    {
        /// <summary>
        /// Events replayed by Bootstrap(string). The two-argument Bootstrap replaces the whole
        /// collection, and both writers fall back to an empty array, so it is never null.
        /// </summary>
        private IReadOnlyCollection<Event> _initialEvents;
        private List<(Action<Event> action, int Priority)> _handlers = new List<(Action<Event> action, int Priority)>();
        /// <summary>
        /// Set by every registration and cleared by PublishEvent after it re-sorts, so repeated
        /// publishes with no new handlers skip the sort.
        /// </summary>
        private bool _newHandlerAddedSinceLastReorder;

        public event BootstrappingStatusEventHandler BootstrappingStarted;
        public event BootstrappingStatusEventHandler BootstrappingFinished;
        public event BootstrappingEventHandler Bootstrapping;
        public event LastEventBootstrapFinishedEventHandler LastEventBootstrapFinished;
        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        public InMemoryEventStreamSubscriber(IReadOnlyCollection<Event> initialEvents = null)
        {
            _initialEvents = initialEvents ?? Array.Empty<Event>();
        }

        public void SubscribeToIndividualEvents(Action<Event> handler, int priority)
        {
            _handlers.Add((handler, priority));
            _newHandlerAddedSinceLastReorder = true;
        }

        public void Bootstrap(string fixtureId)
        {
            var correlationId = Guid.NewGuid();
            BootstrappingStarted?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));

            foreach (var evt in _initialEvents)
            {
                Bootstrapping?.Invoke(new BootstrappingEventArgs(fixtureId, correlationId, evt));
            }

            var shouldRebootstrap = false;
            // With no events there is no last sequence number, so LastEventBootstrapFinished is
            // not raised and the run counts as successful.
            if (_initialEvents.Any())
            {
                // The last event in enumeration order supplies the number that handlers compare
                // against; for example, events 1 to 7 report 7.
                var args = new LastEventBootstrapFinishedEventArgs(fixtureId, correlationId, _initialEvents.Last().SequenceNo);
                LastEventBootstrapFinished?.Invoke(args);
                shouldRebootstrap = args.ShouldRebootstrap;
            }

            if (shouldRebootstrap)
            {
                // A handler asking for another pass cannot be honoured here, so the call fails
                // before BootstrappingFinished or BootstrappingComplete is raised.
                throw new NotImplementedException("Aggregator requested rebootstrapping, but this is not supported by InMemoryEventStreamSubscriber");
            }

            BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
            BootstrappingComplete?.Invoke(new BootstrappingCompleteEventArgs(fixtureId, correlationId, true));
        }

        public void Bootstrap(string fixtureId, IReadOnlyCollection<Event> events)
        {
            _initialEvents = events ?? Array.Empty<Event>();
            Bootstrap(fixtureId);
        }

        public void Start() {}

        public void Start(string fixtureId) {}

        public void Stop() {}

        public void PublishEvent(Event @event)
        {
            if (_newHandlerAddedSinceLastReorder)
            {
                _newHandlerAddedSinceLastReorder = false;
                // OrderByDescending is a stable sort, so handlers with equal priority keep their
                // registration order; priorities registered as 0, 5, 0 run as 5, 0, 0.
                _handlers = _handlers.OrderByDescending(x => x.Priority).ToList();
            }

            foreach (var handler in _handlers)
            {
                handler.action(@event);
            }
        }
    }
}
