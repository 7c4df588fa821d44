/*
 * Checks the American football compatibility feed path from message to statistics. A stub feed
 * client raises a received message to the football event stream subscriber, which feeds the
 * aggregators wired by AmericanFootballGame. The events are stamped in order by the game helper
 * and serialized and deserialized with FootballMessageSerializer to pass through the wire format.
 * The test then reads pass, reception and next-play results back from the game's services.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

public class AmericanFootballCompatibilityTests
{
    /// <summary>
    /// One stub fills both feed interfaces, so the same instance is passed twice to the subscriber.
    /// Receive is the only way data enters; StatusChanged and ConnectedToFeed are never raised.
    /// </summary>
    private sealed class Feed : IFeedClient, IFeedClientMessageRetriever
    {
        public event EventHandler<FeedClientStatus> StatusChanged;
        public event EventHandler ConnectedToFeed;
        public event EventHandler<MessageBase> MessageReceived;
        public FeedClientStatus Status { get; private set; }
        public bool Started { get; private set; }
        public void Start() => Started = true;
        public void Stop() => Started = false;
        public void Receive(MessageBase message) => MessageReceived?.Invoke(this, message);
    }

    [Fact]
    public void Events_message_read_from_the_feed_is_aggregated_into_the_pass_statistics()
    {
        var feed = new Feed();
        var stream = new FootballEventStreamSubscriber(feed, feed);
        var game = new AmericanFootballGame(stream);
        // Starting the subscriber is expected to start the feed, which the test asserts below.
        stream.Start();
        Guid drive = Guid.NewGuid(), play = Guid.NewGuid(), snap = Guid.NewGuid(), pass = Guid.NewGuid(), tackle = Guid.NewGuid();
        // Team one's drive and snap play from its own 25; the pass and tackle events that follow
        // share the same drive and play ids.
        var events = game.SnapPlay(drive, play, snap, PlayType.Snap, new YardLine(TeamId.TeamOne, 25));
        events.AddRange(new QuadeTra.LiveStats.AmericanFootball.Domain.Events.AmericanFootballEvent[]
        {
            game.Stamp(new PassAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, snap), pass),
            game.Stamp(new PassReceiverAssignedEvent(81), pass),
            game.Stamp(new YardLineSetEvent(new YardLine(TeamId.TeamTwo, 40)), pass),
            game.Stamp(new PassResultSetEvent(PassResult.Complete), pass),
            game.Stamp(new TackleAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, pass, TeamId.TeamTwo), tackle),
            game.Stamp(new YardLineSetEvent(new YardLine(TeamId.TeamTwo, 30)), tackle)
        });
        var serializer = new FootballMessageSerializer();

        // Serializing and then deserializing sends the events through the same wire format the
        // feed uses, before MessageReceived hands them to the stream.
        feed.Receive(serializer.Deserialize(serializer.Serialize(new EventsMessage { Events = events.ToArray() })));

        Assert.True(feed.Started);
        Assert.True(game.Statistics.TryGetPlayStatistics(AmericanFootballGame.Fixture, play, out var statistics));
        // Snap at own 25, catch at the opponent 40: 25 + 10 = 35 air yards. The tackle at the
        // opponent 30 adds 10 more, so the pass gains 45 in all.
        Assert.Equal((true, 45, 35), (statistics.Pass.Completed, statistics.Pass.Distance, statistics.Pass.AirTravelDistance));
        var reception = Assert.Single(statistics.Receives);
        // The reception credits receiver 81 with the same 45 yards, 10 of them after the catch.
        Assert.Equal((81L, 45, 10), (reception.PlayerOrTeam.PlayerId, reception.Distance, reception.YardsAfterCatch));
        Assert.True(game.Plays.TryGetPlay(AmericanFootballGame.Fixture, play, out var played));
        // The 45-yard gain passes the first-down line at own 35, so the next play is team one's
        // first down.
        Assert.Equal((TeamId.TeamOne, DownNumber.First), (played.NextPlayDefinition.TeamId, played.NextPlayDefinition.DownNumber.Value));
    }
}
