/*
 * Relays re-streaming status changes to every connected re-streaming client. The constructor
 * subscribes to the tracker's ReStreamStatusChanged event, the handler maps each ReStreamState to
 * one client callback, and Dispose unsubscribes from the same tracker. Per-game messages are
 * prefixed with the fixture id before sending, while run-wide ones go out as given.
 */
using System;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Publish;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.InVenueFeed;
using QuadeTra.LiveStats.StatisticianNetwork;

namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    public class ReStreamingHubBroadcaster :HubBroadcaster<ReStreamingHub, IReStreamingHubClient>, IDisposable
    {
        /// <summary>
        /// Kept only so Dispose can detach the handler attached in the constructor.
        /// </summary>
        private readonly IReStreamStatusChanged _reStreamStatusTracker;
        public ReStreamingHubBroadcaster(IHubContext<ReStreamingHub, IReStreamingHubClient> context, IReStreamStatusChanged reStreamStatusTracker)
            :base(context)
        {
            _reStreamStatusTracker = reStreamStatusTracker;
            reStreamStatusTracker.ReStreamStatusChanged += ReStreamStatusTracker_ReStreamStatusChanged;

        }


        void ReStreamStatusTracker_ReStreamStatusChanged(object sender, ReStreamStatusChangedEventArgs e)
        {
            var fixtureId = e.FixtureId;

            // GameInProgressStatusUpdate carries both the aggregator's message-count progress and
            // the service's step descriptions; any state without a case here falls to default and
            // sends nothing.
            switch (e.State)
            {
                case ReStreamState.Started:
                    ReStreamingStarted(e.Message);
                    break;
                case ReStreamState.GameChecksFailed:
                    ReStreamingChecksFailed(fixtureId, e.Message);
                    break;
                case ReStreamState.GameFailed:
                    ReStreamingFailed(fixtureId, e.Message);
                    break;
                case ReStreamState.GameSuccess:
                    OnGameReStreamingFinished(fixtureId, e.Message);
                    break;
                // The service also raises this state with no fixture id when cancellation is
                // requested, so clients then receive OnGameStreamStarted with a null fixture and
                // the bare message.
                case ReStreamState.GameInProgress:
                    ReGameStreamingStarted(fixtureId, e.Message);
                    break;
                case ReStreamState.Finished:
                    ReStreamingFinished(e.Message);
                    break;
                case ReStreamState.GameInProgressStatusUpdate:
                    ReStreamingProgressUpdated(e.FixtureId, e.Message);
                    break;
                default:
                    break;
            }
        }

        public void ReStreamingStarted(string message)
        {
            // Run-wide notifications pass null as the fixture, so FormatMessage leaves the text
            // unprefixed.
            CallOnClients(hubClient => hubClient.OnReStreamStarted(FormatMessage(null, message)));
        }

        public void ReGameStreamingStarted(string fixtureId, string message)
        {
            CallOnClients(hubClient => hubClient.OnGameStreamStarted(fixtureId, FormatMessage(fixtureId, message)));
        }


        public void ReStreamingFinished(string message)
        {
            CallOnClients(hubClient => hubClient.OnReStreamFinished(FormatMessage(null, message)));
        }

        public void OnGameReStreamingFinished(string fixtureId, string message)
        {
            CallOnClients(hubClient => hubClient.OnGameStreamFinished(fixtureId, FormatMessage(fixtureId, message)));
        }

        public void ReStreamingFailed(string fixtureId, string message)
        {
            CallOnClients(hubClient => hubClient.OnGameStreamFailed(fixtureId, FormatMessage(fixtureId, message)));
        }

        public void ReStreamingProgressUpdated(string fixtureId, string message)
        {
            CallOnClients(hubClient => hubClient.OnGameReStreamStatusUpdated(fixtureId, FormatMessage(fixtureId, message)));
        }

        public void ReStreamingChecksFailed(string fixtureId, string message)
        {
            CallOnClients(hubClient => hubClient.OnGameStreamChecksFailed(fixtureId, FormatMessage(fixtureId, message)));
        }

        /// <summary>
        /// Must run before the broadcaster is dropped, or the tracker keeps a reference to it
        /// through the event and keeps invoking it.
        /// </summary>
        public void Dispose()
        {
            _reStreamStatusTracker.ReStreamStatusChanged -= ReStreamStatusTracker_ReStreamStatusChanged;
        }

        /// <summary>
        /// Prefixes the fixture id when there is one: fixture "F1" with "Success." gives "[F1]:
        /// Success."; a null or empty id returns the message unchanged, even if the message is
        /// null.
        /// </summary>
        private string FormatMessage(string fixtureId,string message)
        {
            if (string.IsNullOrEmpty(fixtureId))
            {
                return message;
            }
            return $"[{fixtureId}]: {message}";
        }
    }
}
