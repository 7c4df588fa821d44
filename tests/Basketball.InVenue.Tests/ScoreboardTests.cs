using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.InVenue.Tests;

/// <summary>
/// The scoreboard aggregators as the desktop program's ScoreboardInterfaceRegistrationModule builds
/// them, fed by a scoreboard reader and the game's event stream.
/// </summary>
public class ScoreboardTests
{
    private readonly InMemoryEventStreamSubscriber _stream = new();
    private readonly Board _board = new();
    private readonly Commands _commands = new();
    private readonly GameStateAggregator _state;
    private readonly ScoreService _score;
    private int _sequenceNo;

    public ScoreboardTests()
    {
        var resolver = new EventV1BackwardsResolver();
        _state = new GameStateAggregator(_stream);
        var setup = new GameSetupAggregator(_stream, resolver);
        _score = new ScoreService(new GameAggregator(new ActionLogAggregator(_stream, resolver, new FibaRules()), _state, setup),
            new TieNotAsALeadChangeCalculator());
    }

    [Fact]
    public void The_scoreboard_score_is_read_home_and_away_and_a_lasting_difference_makes_the_score_unreliable()
    {
        var aggregator = new ScoreAggregator(_stream, _score, _board, _board, _commands, true, true,
            TimeSpan.Zero, TimeSpan.Zero, TimeSpan.FromMilliseconds(20), new EventV1BackwardsResolver());
        var updates = new List<ScoreUpdatedEventArgs>();
        aggregator.ScoreUpdated += (_, e) => updates.Add(e);
        var team2Mismatch = new ManualResetEventSlim();
        aggregator.ScoresMismatchTeam2Started += (_, _) => team2Mismatch.Set();
        Start();
        Publish(new TeamGeneralInfoUpdatedEventDtoV2 { TeamId = TeamIdDto.Team2, TeamInfo = new TeamGeneralInfoDtoV2 { TeamAdvantage = TeamAdvantageDto.Home } });
        Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 1, GameTime = Feed.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { Points = ScoringPointsDto.Three }
        });

        _board.Show(home: 0, away: 3);
        Assert.Equal((3, 0), (updates.Single().Team1Score, updates.Single().Team2Score));

        _board.Connect();
        _board.Show(home: 2, away: 3);

        Assert.True(team2Mismatch.Wait(TimeSpan.FromSeconds(5)));
        Assert.True(SpinWait.SpinUntil(() => _commands.Sent.OfType<ChangeScoreStatusCommand>().Any(c => c.ScoreStatus == ScoreStatusDto.Unreliable), 5000));
    }

    [Fact]
    public void A_connected_scoreboard_makes_the_clock_automatic_and_the_game_clock_starts_and_is_corrected_from_it()
    {
        _ = new ClockAggregator(_stream, _board, _commands, _board, _state, automaticClockEnabled: true);
        Start();
        _board.Connect();
        Assert.True(Assert.IsType<ChangeClockModeCommand>(Assert.Single(_commands.Sent)).IsAutomatic);
        Publish(new ClockModeChangedEventDto { IsAutomatic = true });
        Publish(new MatchStartedEventDto { ActionId = null });
        Publish(new PeriodSetupEventDto { Period = new PeriodInfoDto(1, TimeSpan.FromMinutes(10), false), ActionId = null });

        _board.Show(0, 0, clock: TimeSpan.FromSeconds(598), running: true);
        var start = Assert.Single(_commands.Sent.OfType<StartClockCommand>());
        Assert.Equal((TimeSpan.FromSeconds(598), true), (start.RemainingTime, start.FromClockDevice));

        Publish(new ClockStartedEventDto { ClockState = new ClockStateDto(DateTime.UtcNow, TimeSpan.FromSeconds(598), true) });
        _board.Show(0, 0, clock: TimeSpan.FromSeconds(598), running: true);
        _board.Show(0, 0, clock: TimeSpan.FromSeconds(580), running: true);

        var adjust = Assert.IsType<AdjustClockCommand>(_commands.Sent.Last());
        Assert.Equal(3, _commands.Sent.Count);
        Assert.Equal(TimeSpan.FromSeconds(580), adjust.RemainingTimeAfterAdjustment);
    }

    private void Start()
    {
        _stream.Bootstrap(Feed.FixtureId);
        Publish(new GameRulesUpdatedEventDto { GameRules = Feed.Rules });
    }

    private void Publish(EventDto @event)
    {
        @event.FixtureId = Feed.FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        _stream.PublishEvent(@event);
    }

    private sealed class FibaRules : IGameRulesetProvider
    {
        public IGameRuleset GetGameRuleset(string fixtureId) => new Fiba.LiveStatsRuleset();
        public IGameRuleset GetDefaultGameRuleset() => new Fiba.LiveStatsRuleset();
    }

    /// <summary>The scoreboard reader on the active fixture: raises what the scoreboard shows.</summary>
    private sealed class Board : IScoreboardInterfaceReader<BasketballScoreboardModel>, QuadeTra.LiveStats.Basketball.ScoreboardInterface.IActiveFixtureProvider
    {
        public event EventHandler<ScoreboardUpdatedEventArgs<BasketballScoreboardModel>> ScoreboardUpdated;
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<DisconnectingEventArgs> Disconnecting { add { } remove { } }
        public ConnectionStatus ConnectionStatus { get; private set; }
        public string FixtureId => Feed.FixtureId;
        public bool IsRemote => false;

        public void Connect()
        {
            ConnectionStatus = ConnectionStatus.Connected;
            ConnectionStatusChanged?.Invoke(this, new ConnectionEventArgs(FixtureId, null, ConnectionStatus));
        }

        public void Show(int home, int away, TimeSpan clock = default, bool running = false) =>
            ScoreboardUpdated?.Invoke(this, new ScoreboardUpdatedEventArgs<BasketballScoreboardModel>(FixtureId,
                new BasketballScoreboardModel(1, home, away, clock, running, null)));

        public void Disconnect(DisconnectingReason reason) { }
        public void Dispose() { }
    }

    private sealed class Commands : ICommandSender
    {
        public ConcurrentQueue<Command> Sent { get; } = new();
        public void Start(string connectionId) { }
        public void Stop(string connectionId) { }

        public Task<CommandResultDto> SendAndWait(Command command)
        {
            Sent.Enqueue(command);
            return Task.FromResult(new CommandResultDto(command.FixtureId) { WasSuccessful = true });
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand) =>
            Task.FromResult(new InfrastructureCommandResultDto());
    }
}
