/*
 * Per-fixture record holding one ConnectionState for each feed, separately for publisher and
 * subscriber, together with game progress flags and the game start time. The constructor creates
 * an entry for every defined FeedType. Feeds missing from the lead-time maps get a zero lead time.
 * The public mutators route to the right dictionary through a single lookup, and the start-window
 * check combines the per-feed lead time with GameStartTimeUtc.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection
{
    public sealed class ConnectionStateValue : AggregatedValueBase
    {
        private readonly Dictionary<FeedType, ConnectionState> _publishStates = new();
        private readonly Dictionary<FeedType, ConnectionState> _subscriberStates = new();

        public bool IsGameStarted { get; set; }
        public bool IsGameSetupCompleted { get; set; }
        public bool IsGameFinished { get; set; }
        public bool IsGameFinalized { get; set; }
        public bool IsPostGameEdit { get; }
        public bool IsReStreaming { get; }
        public bool IsGameTakeover { get; }

        public ConnectionStateValue(
            string fixtureId,
            IReadOnlyDictionary<FeedType, TimeSpan> publishTimesBeforeGameStart,
            IReadOnlyDictionary<FeedType, TimeSpan> subscribeTimesBeforeGameStart,
            bool isPostGameEdit,
            bool isReStreaming,
            bool isGameTakeover)
        {
            FixtureId = fixtureId;
            IsPostGameEdit = isPostGameEdit;
            IsReStreaming = isReStreaming;
            IsGameTakeover = isGameTakeover;
            
            // With a zero lead time, IsTimeForConnectionStart becomes true only once the game
            // start time has been reached.
            foreach (FeedType type in Enum.GetValues(typeof(FeedType)))
            {
                var isPublishable = publishTimesBeforeGameStart.TryGetValue(type, out var publish);
                var isSubscribable = subscribeTimesBeforeGameStart.TryGetValue(type, out var subscriber);

                _publishStates.Add(type, isPublishable ?
                    new ConnectionState(publish, isPostGameEdit, isReStreaming, isGameTakeover)
                    : new ConnectionState(default, isPostGameEdit, isReStreaming, isGameTakeover));

                _subscriberStates.Add(type, isSubscribable ?
                    new ConnectionState(subscriber, isPostGameEdit, isReStreaming, isGameTakeover)
                    : new ConnectionState(default, isPostGameEdit, isReStreaming, isGameTakeover));
            }
        }

        public DateTime? GameStartTimeUtc { get; set; }

        /// <summary>
        /// Returns null when no start time is set and a negative span once the start has passed.
        /// Example: start 10:00, now 09:30, result 30 minutes.
        /// </summary>
        public TimeSpan? GetTimeToGameStart()
        {
            if (GameStartTimeUtc is null)
                return null;

            return GameStartTimeUtc - DateTime.UtcNow;
        }

        public IConnectionState GetState(FeedType type, ConnectionType connectionType) => Get(type, connectionType);

        public void Enable(FeedType type, ConnectionType connectionType) => Get(type, connectionType).IsEnabled = true;

        public void Disable(FeedType type, ConnectionType connectionType) => Get(type, connectionType).IsEnabled = false;

        public void SetIsCovered(FeedType type, bool isCovered, ConnectionType connectionType) => Get(type, connectionType).IsCovered = isCovered;

        /// <summary>
        /// Any connection type other than Publisher resolves to the subscriber dictionary.
        /// </summary>
        private ConnectionState Get(FeedType type, ConnectionType connectionType) => connectionType == ConnectionType.Publisher
            ? _publishStates[type]
            : _subscriberStates[type];

        /// <summary>
        /// Uses the fixture's GameStartTimeUtc, so the result is false while that time is unset.
        /// </summary>
        public bool IsTimeForConnectionStart(FeedType type, ConnectionType connectionType) =>
            Get(type, connectionType).IsTimeForConnectionStart(GameStartTimeUtc);
    }
}
