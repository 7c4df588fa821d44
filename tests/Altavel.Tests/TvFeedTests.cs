/*
 * Tests the basketball TV feed aggregator end to end. Each test builds the score, players-on-court
 * and box-score read models over one game stream, and wires the feed aggregator to a temporary
 * SQLite file, an in-memory client manager and an idle listener. It then publishes game events and
 * inspects what the recording client was sent. The constructor subscribes the client before setup
 * and match start are published, so the client is already registered when the first game events
 * arrive. A second class checks that the aggregated feed value ignores an edit to an action it
 * never recorded.
 */
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.Countries;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Aggregators;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;
using Xunit;
using ITvFeedClient = QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.ITvFeedClient;
using TvFeedClientEventArgs = QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.TvFeedClientEventArgs;

namespace Altavel.Tests;

/// <summary>
/// The ALTAVEL TV feed aggregator on the desktop's read models (score, players on court, box score),
/// with one subscribed graphics client that records what it is sent.
/// </summary>
public sealed class TvFeedTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own file name, built from a fresh GUID in the temp folder, so
    /// repeated or parallel runs never share a database; Dispose removes it.
    /// </summary>
    private readonly string _database = Path.Combine(Path.GetTempPath(), "altavel-tv-" + Guid.NewGuid().ToString("N") + ".sqlite");
    private readonly AltavelGame _game = new();
    private readonly Manager _manager = new();
    /// <summary>
    /// The main recording client is subscribed to the st and ac message types; the tests filter its
    /// Sent list by message class.
    /// </summary>
    private readonly Client _client = new(MessageType.st, MessageType.ac);

    public TvFeedTests()
    {
        var score = new ScoreReadModelAggregator(_game.Stream);
        var onCourt = new PlayersOnCourtReadModelAggregator(_game.Stream);
        // The box score model takes the score and on-court models as inputs, so those two must be
        // built first, on the same stream.
        var boxScore = new BoxScoreReadModelAggregator(_game.Stream, score, onCourt);
        var repository = new Repository(_database);
        // The aggregator reference is discarded; tests reach it only by publishing on _game.Stream
        // and by reading what subscribed clients were sent. The one repository instance fills two
        // of the constructor parameters.
        _ = new TvFeedReadModelAggregator(_game.Stream, new Listener(), repository, _manager, boxScore, repository, score, new CountryRegistry());
        // Subscribing adds the client to Manager.Clients and raises ClientSubscribed, before setup
        // and match start are published below.
        _manager.Subscribe(_client);
        _game.SetUp();
        _game.Publish(new MatchStartedEventDto());
    }

    /// <summary>
    /// File.Delete does not throw when the file is absent, so this also works if no database was
    /// ever written.
    /// </summary>
    public void Dispose() => File.Delete(_database);

    /// <summary>
    /// Publishes a field goal in period 1 at the given minutes left, always from the same spot (30,
    /// 40) outside center; the points value alone makes it a two or a three. For example,
    /// FieldGoal(1, Team1, true, Three, 9) is a made three at 9:00 of period 1.
    /// </summary>
    private void FieldGoal(int id, TeamIdDto team, bool made, ScoringPointsDto points, int minutesLeft) => _game.Publish(new FieldGoalRegisteredEventDto
    {
        GameActionId = id, GameTime = AltavelGame.At(1, minutesLeft), TeamId = team, Succeeded = made,
        Location = new CourtLocationInfoDto { X = 30, Y = 40, Area = CourtAreaDto.OutsideCenter, Points = points }
    });

    [Fact]
    public void StatusMessagesFollowTheScore()
    {
        // Team 1 makes a three (3-0), team 2 misses a two (still 3-0), then team 2 makes a two
        // (3-2).
        FieldGoal(1, TeamIdDto.Team1, true, ScoringPointsDto.Three, 9);
        FieldGoal(2, TeamIdDto.Team2, false, ScoringPointsDto.Two, 8);
        FieldGoal(3, TeamIdDto.Team2, true, ScoringPointsDto.Two, 7);

        // Only the last status message matters, since it should carry the running score after all
        // three shots.
        var status = _client.Sent.OfType<StatusMessage>().Last();
        Assert.Equal(MatchStatus.InProgress, status.Status);
        // Scores[0] is team 1 and Scores[1] is team 2, so the expected pair is (3, 2).
        Assert.Equal((3, 2), (status.Scores[0].Score, status.Scores[1].Score));

        var shots = _client.Sent.OfType<ActionMessage>().Where(a => a.ActionType is ActionType.TwoPoints or ActionType.ThreePoints).ToArray();
        // The missed shot is still sent as an action, with Success 0; each tuple is (team number,
        // success, action type), in publish order.
        Assert.Equal([(1, 1, ActionType.ThreePoints), (2, 0, ActionType.TwoPoints), (2, 1, ActionType.TwoPoints)],
            shots.Select(s => (s.TeamNumber.Value, s.Success, s.ActionType)));
        // The first shot, at 9 minutes left in period 1, carries clock text 09:00:00 and period 1.
        Assert.Equal(("09:00:00", 1), (shots[0].Clock, shots[0].Period));
    }

    [Fact]
    public void ReboundsAreOffensiveForTheShootingTeamAndDefensiveForTheOther()
    {
        // Team 1 misses, and team 1 takes the rebound linked by ShotId 1, so it should be
        // offensive.
        FieldGoal(1, TeamIdDto.Team1, false, ScoringPointsDto.Two, 9);
        _game.Publish(new ReboundRegisteredEventDto { GameActionId = 2, ShotId = 1, GameTime = AltavelGame.At(1, 9), TeamId = TeamIdDto.Team1, PlayerId = 2 });
        // Team 1 misses again, and team 2 takes the rebound linked by ShotId 3, so it should be
        // defensive.
        FieldGoal(3, TeamIdDto.Team1, false, ScoringPointsDto.Three, 8);
        _game.Publish(new ReboundRegisteredEventDto { GameActionId = 4, ShotId = 3, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team2, PlayerId = 12 });

        var rebounds = _client.Sent.OfType<ActionMessage>().Where(a => a.ActionType == ActionType.Rebound).Select(a => (a.TeamNumber.Value, a.SubType));
        Assert.Equal([(1, ActionSubType.Offensive), (2, ActionSubType.Defensive)], rebounds);
    }

    [Fact]
    public void MovingAMadeShotBehindTheArcSendsABoxScoreWithTheNewPoints()
    {
        // A second client subscribed only to box, added after construction, so box score messages
        // land in their own list.
        var boxClient = new Client(MessageType.box);
        _manager.Subscribe(boxClient);
        FieldGoal(1, TeamIdDto.Team1, true, ScoringPointsDto.Two, 9);

        // The location edit targets action 1 and changes its points from two to three; the test
        // expects both the status score and the box score to become 3.
        _game.Publish(new GameActionFieldLocationModifiedEventDto
        {
            GameActionId = 1, Location = new CourtLocationInfoDto { X = 30, Y = 40, Area = CourtAreaDto.OutsideCenter, Points = ScoringPointsDto.Three }
        });

        Assert.Equal(3, _client.Sent.OfType<StatusMessage>().Last().Scores[0].Score);
        Assert.Equal(3, boxClient.Sent.OfType<BoxScoreMessage>().Last().Teams[0].Total.Team.Points);
    }

    /// <summary>
    /// Client manager stub: it keeps subscribed clients in a list. Connect and disconnect event
    /// accessors drop any handler, so ClientSubscribed is the only event it ever raises.
    /// </summary>
    private sealed class Manager : ITvFeedClientManager
    {
        public List<ITvFeedClient> Clients { get; } = [];
        public event EventHandler<TvFeedClientEventArgs> ClientConnected { add { } remove { } }
        public event EventHandler<TvFeedClientEventArgs> ClientDisconnected { add { } remove { } }
        public event EventHandler<TvFeedClientEventArgs> ClientSubscribed;
        public void DisconnectAllClients() { }
        public void Dispose() { }

        public void Subscribe(ITvFeedClient client)
        {
            Clients.Add(client);
            ClientSubscribed?.Invoke(this, new TvFeedClientEventArgs(client));
        }
    }

    /// <summary>
    /// Recording client: always reports connected and keeps every message passed to Send in order;
    /// registrations, disconnects and its events do nothing.
    /// </summary>
    private sealed class Client(params MessageType[] types) : ITvFeedClient
    {
        public List<MessageBase> Sent { get; } = [];
        /// <summary>
        /// The subscription set comes from the params types given at construction.
        /// </summary>
        public ReadOnlySet<MessageType> SubscribedMessageTypes { get; set; } = new(types);
        public bool PlayByPlayOnConnectPending { get; set; }
        public DateTime DateTimeConnected => DateTime.Now;
        public DateTime DateTimeUtcConnected => DateTime.UtcNow;
        public bool IsConnected => true;
        public string RemoteIp => "127.0.0.1";
        public int RemotePort => 0;
        public int? LastActionSequenceId { get; set; }
        public DateTime LastMessageSentDateTimeUtc { get; set; }
        public event EventHandler Disconnected { add { } remove { } }
        public event EventHandler SubscribedMessageTypesChanged { add { } remove { } }
        public void RegisterMessageHandler<TMessage>(QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.TvFeedMessageHandler<TMessage> handler) where TMessage : MessageBase { }
        public void Disconnect() { }
        public void Dispose() { }

        /// <summary>
        /// Completes synchronously and always reports success, so the tests can read Sent straight
        /// after publishing.
        /// </summary>
        public Task<bool> Send(params MessageBase[] messages)
        {
            Sent.AddRange(messages);
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// Listener stub that claims to be listening and otherwise does nothing.
    /// </summary>
    private sealed class Listener : ITvFeedListener
    {
        public bool IsListening => true;
        public int PortNumber => 0;
        public bool StartAttempted => true;
        public event EventHandler Started { add { } remove { } }
        public event EventHandler<TvFeedListenerStoppedEventArgs> Stopped { add { } remove { } }
        public event EventHandler<QuadeTra.LiveStats.TvFeed.TvFeedClientEventArgs> ClientConnected { add { } remove { } }
        public void StartListenerAsync(int portNumber) { }
        public void StopListener() { }
    }
}

public class TvFeedValueTests
{
    [Fact]
    public void AnEditOfAStealThatIsNotInTheFeedIsIgnored()
    {
        var value = new TvFeedAggregatedValue();

        // Action 7 was never added to this fresh value, so the steal edit has nothing to change.
        value.ApplyStealEdited(new StealEditedEventDto { GameActionId = 7, PlayerId = 3 });

        // The value stays empty, rather than gaining an entry for the unknown action.
        Assert.Empty(value.GetActionMessages(0));
    }
}
