using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Xunit;

namespace Altavel.Tests;

/// <summary>
/// Recorded ALTAVEL events through the data-warehouse aggregator to the live-stream client it opens;
/// the client and socket are recorders standing in for the warehouse connection.
/// </summary>
public sealed class DataWarehouseTests : IDisposable
{
    private const string DwhFixture = "AbCdEfGhIj0123456789";
    private readonly string _database = Path.Combine(Path.GetTempPath(), "altavel-dwh-" + Guid.NewGuid().ToString("N") + ".sqlite");
    private readonly InMemoryEventStreamSubscriber _stream = new();
    private readonly RecordingClientFactory _clients = new();
    private readonly MatchWarehouseReadModelAggregator _warehouse;
    private readonly Dictionary<string, int> _sequenceNo = [];

    public DataWarehouseTests()
    {
        _warehouse = new MatchWarehouseReadModelAggregator(_stream, new Connection(), _clients, new Repository(_database));
    }

    public void Dispose() => File.Delete(_database);

    private void Publish(string fixtureId, EventDto @event)
    {
        @event.FixtureId = fixtureId;
        @event.SequenceNo = _sequenceNo[fixtureId] = _sequenceNo.GetValueOrDefault(fixtureId) + 1;
        _stream.PublishEvent(@event);
    }

    /// <summary>Rules, both teams, officials, pre-game, period 1 set up and started.</summary>
    private void StartGame(string fixtureId)
    {
        _warehouse.Connect(fixtureId);
        Publish(fixtureId, new GameRulesUpdatedEventDto { GameRules = AltavelGame.Rules() });
        foreach (var (team, first) in new[] { (TeamIdDto.Team1, 1), (TeamIdDto.Team2, 11) })
        {
            Publish(fixtureId, new TeamGeneralInfoUpdatedEventDto { TeamId = team, TeamInfo = new TeamGeneralInfoDto { Name = "T" + first, DwhTeamId = first } });
            Publish(fixtureId, new TeamPlayersUpdatedEventDto
            {
                TeamId = team,
                Players = Enumerable.Range(first, 5).Select(id => new PlayerInfoDto { PlayerId = id, ShirtNumber = id.ToString(), IsActive = true }).ToArray()
            });
        }

        Publish(fixtureId, new OfficialsUpdatedEventDto { Officials = [] });
        Publish(fixtureId, new PregameStartedEventDto());
        Publish(fixtureId, new PeriodSetupEventDto { Period = AltavelGame.At(1, 10).Period });
        Publish(fixtureId, new MatchStartedEventDto());
        Publish(fixtureId, new PeriodStartedEventDto { Period = AltavelGame.At(1, 10).Period });
    }

    private ActionMessage[] Actions(ActionType type) => _clients.Sent.OfType<ActionMessage>().Where(m => m.ActionType == type).ToArray();

    [Fact]
    public void MadeTwoInThePaintIsStreamedAsAnActionWithTheRunningScore()
    {
        StartGame(DwhFixture);
        Publish(DwhFixture, new FieldGoalRegisteredEventDto
        {
            GameActionId = 1, GameTime = AltavelGame.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { X = 10, Y = 5, Area = CourtAreaDto.InThePaint, Points = ScoringPointsDto.Two }
        });

        Assert.Contains(_clients.Sent, m => m is SetupMessage);
        var shot = Assert.Single(Actions(ActionType.TwoPoints));
        Assert.Equal((1, true, ActionArea.InThePaint), (shot.TeamNumber, shot.IsSuccessful, shot.Area));
        Assert.Contains(ActionQualifier.PointsInThePaint, shot.Qualifiers);
        Assert.Equal(("2", "0"), (shot.Score1, shot.Score2));
        Assert.Equal(MatchStateDto.InGame, _warehouse.GetMatchState(DwhFixture));
    }

    [Fact]
    public void DeletedMadeTwoIsStreamedWithTheScoreWithoutItsPoints()
    {
        StartGame(DwhFixture);
        Publish(DwhFixture, new FieldGoalRegisteredEventDto
        {
            GameActionId = 1, GameTime = AltavelGame.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { X = 10, Y = 5, Area = CourtAreaDto.InThePaint, Points = ScoringPointsDto.Two }
        });
        Publish(DwhFixture, new GameActionRemovedEventDto { GameActionId = 1 });

        var deletion = Actions(ActionType.TwoPoints).Last();
        Assert.NotNull(deletion.DeletedUtc);
        Assert.Equal(("0", "0"), (deletion.Score1, deletion.Score2));
    }

    [Fact]
    public void ShootingFoulGoesOutAsPersonalWithTheShootingQualifierAndLocalGamesStreamNothing()
    {
        StartGame(DwhFixture);
        Publish(DwhFixture, new FoulRegisteredEventDto { GameActionId = 2, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team2 });
        Publish(DwhFixture, new FoulTypeAssignedEventDto { GameActionId = 2, FoulType = ActionSubtypeDto.Shooting });

        var foul = Actions(ActionType.Foul).Last();
        Assert.Equal(ActionSubtype.Personal, foul.SubType);
        Assert.Contains(ActionQualifier.Shooting, foul.Qualifiers);

        _clients.Sent.Clear();
        StartGame("local-game");
        Assert.Empty(_clients.Sent);
    }

    private sealed class RecordingClientFactory : ILiveStreamClientFactory
    {
        public List<IdMessageBase> Sent { get; } = [];

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId) => new Client(fixtureId, Sent);
    }

    private sealed class Client(string fixtureId, List<IdMessageBase> sent) : ILiveStreamClient
    {
        public string FixtureId => fixtureId;
        public int LastSentMessageId => 0;
        public bool Authenticated => true;
        public int LastConfirmedMessageId => 0;
        public void Connect() { }
        public Task Disconnect() => Task.CompletedTask;
        public void Dispose() { }

        public bool SendMessages(params IdMessageBase[] messages)
        {
            sent.AddRange(messages);
            return true;
        }

        public event EventHandler Connecting { add { } remove { } }
        public event EventHandler Connected { add { } remove { } }
        public event EventHandler<DisconnectEventArgs> Disconnected { add { } remove { } }
        public event EventHandler<FixtureMessageEventArgs> MessageResendingRequested { add { } remove { } }
        public event EventHandler<FixtureMessageEventArgs> OutgoingMessagesQueued { add { } remove { } }
        public event EventHandler<FixtureMessageEventArgs> MessageAcknowledged { add { } remove { } }
    }

    private sealed class Connection : ILiveStreamConnection
    {
        public bool IsStarted => true;
        public bool IsConnected => true;
        public string ServiceAddress => "127.0.0.1";
        public int PortNumber { get; set; }
        public void Start() { }
        public Task StopAsync(bool isError = false, string message = null) => Task.CompletedTask;
        public void Disconnect(bool isError = false, string message = null) { }
        public void Send(string data) { }

        public event EventHandler<EventArgs> Connecting { add { } remove { } }
        public event EventHandler<EventArgs> Connected { add { } remove { } }
        public event EventHandler<DisconnectEventArgs> Disconnecting { add { } remove { } }
        public event EventHandler<DisconnectEventArgs> Disconnected { add { } remove { } }
        public event EventHandler<DataReceivedEventArgs> DataReceived { add { } remove { } }
    }
}
