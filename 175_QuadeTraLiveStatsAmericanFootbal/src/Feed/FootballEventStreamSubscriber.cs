using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed
{
    /// <summary>
    /// The event stream of the American football aggregators, read from the in-venue feed: each
    /// event of an events message goes to every subscribed handler, highest priority first.
    /// The feed replays a fixture's events from its first message on every connection, so there is
    /// no history to fetch: bootstrapping announces an empty history and the events arrive live.
    /// </summary>
    public class FootballEventStreamSubscriber : IEventStreamSubscriber
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<FootballEventStreamSubscriber>();

        private readonly IFeedClient feedClient;
        private readonly object handlersLock = new object();
        private List<(Action<Event> Handler, int Priority)> handlers = new List<(Action<Event> Handler, int Priority)>();

        public event BootstrappingStatusEventHandler BootstrappingStarted;
        public event BootstrappingStatusEventHandler BootstrappingFinished;
        public event BootstrappingCompleteEventHandler BootstrappingComplete;
        public event BootstrappingEventHandler Bootstrapping;
        public event LastEventBootstrapFinishedEventHandler LastEventBootstrapFinished;

        public FootballEventStreamSubscriber(IFeedClient feedClient, IFeedClientMessageRetriever messageRetriever)
        {
            this.feedClient = feedClient;
            messageRetriever.MessageReceived += HandleFeedMessage;
        }

        public void Start() => feedClient.Start();

        public void Start(string fixtureId) => feedClient.Start();

        public void Stop() => feedClient.Stop();

        public void Bootstrap(string fixtureId)
        {
            var correlationId = Guid.NewGuid();
            BootstrappingStarted?.Invoke(new Aggregation.BootstrappingStatusEventArgs(fixtureId, correlationId));
            BootstrappingFinished?.Invoke(new Aggregation.BootstrappingStatusEventArgs(fixtureId, correlationId));
            BootstrappingComplete?.Invoke(new Aggregation.BootstrappingCompleteEventArgs(fixtureId, correlationId, true));
        }

        public void SubscribeToIndividualEvents(Action<Event> handler, int priority)
        {
            lock (handlersLock)
            {
                handlers = handlers.Append((Handler: handler, Priority: priority)).OrderByDescending(x => x.Priority).ToList();
            }
        }

        private void HandleFeedMessage(object sender, MessageBase message)
        {
            if (message is not EventsMessage { Events: not null } eventsMessage)
            {
                return;
            }

            List<(Action<Event> Handler, int Priority)> currentHandlers;
            lock (handlersLock)
            {
                currentHandlers = handlers;
            }

            foreach (var @event in eventsMessage.Events)
            {
                // One event a handler cannot digest is logged and skipped, so the feed keeps going.
                try
                {
                    currentHandlers.ForEach(x => x.Handler(@event));
                }
                catch (Exception exception)
                {
                    Logger.Warn(exception, "Exception occurred when dispatching event no. {0} for fixture '{1}'", @event.SequenceNo, @event.FixtureId);
                }
            }
        }
    }
}
