/*
 * Supplies a test game for the feed aggregators: a FIBA ruleset provider and a Game that publishes
 * numbered, timestamped events on one in-memory stream. Publish stamps each event with the fixture
 * id, the next sequence number, a time that many seconds after Start, and fresh metadata.
 * CreateGameAggregator builds the action-log, state and setup aggregators on that stream, and
 * callers construct them before Bootstrap and SetUpAndTipOff. FieldGoal and FibaRules supply the
 * events and rules the tests publish.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.DataContracts.Events;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Feeds.Tests;

/// <summary>Serves the FIBA ruleset for every fixture, as the game's ruleset provider would.</summary>
internal sealed class FibaRuleset : IGameRulesetProvider
{
    /// <summary>
    /// Returns a new ruleset instance on each call and ignores the fixture id.
    /// </summary>
    public IGameRuleset GetGameRuleset(string fixtureId) => new Fiba.LiveStatsRuleset();
    public IGameRuleset GetDefaultGameRuleset() => new Fiba.LiveStatsRuleset();
}

/// <summary>
/// Plays a recorded basketball game into the aggregators as the game host does: one in-memory
/// event stream, each event numbered in sequence, the fixture bootstrapped before live events.
/// </summary>
internal sealed class Game
{
    public const string FixtureId = "fixture-1";
    public static readonly DateTime Start = new(2026, 3, 1, 18, 0, 0, DateTimeKind.Utc);
    public static readonly PeriodInfoDto Period1 = new(1, TimeSpan.FromMinutes(10), false);

    /// <summary>
    /// Starts at 0 and is raised by Publish, so the first published event gets sequence 1;
    /// Bootstrap does not use it.
    /// </summary>
    private int _sequenceNo;

    public InMemoryEventStreamSubscriber Stream { get; } = new();

    /// <summary>The action log, state and setup behind one game aggregator, as the program registers them.</summary>
    public GameAggregator CreateGameAggregator(out GameStateAggregator state)
    {
        var resolver = new EventV1BackwardsResolver();
        // Returned through the out parameter so a caller can hand the same state aggregator to
        // another consumer, as the warehouse tests do. One resolver is shared by the action log
        // and setup aggregators.
        state = new GameStateAggregator(Stream);
        return new GameAggregator(new ActionLogAggregator(Stream, resolver, new FibaRuleset()), state, new GameSetupAggregator(Stream, resolver));
    }

    public void Bootstrap() => Stream.Bootstrap(FixtureId);

    public void Publish(EventDto @event)
    {
        // Overwrites whatever the caller set, so events built with a fixture id in their
        // constructor get it again. Example: the third published event gets SequenceNo 3 and
        // UtcEventTime Start + 3 s.
        @event.FixtureId = FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        @event.UtcEventTime = Start.AddSeconds(_sequenceNo);
        @event.Metadata = new EventMetadata { CommandId = Guid.NewGuid(), CorrelationId = Guid.NewGuid() };
        Stream.PublishEvent(@event);
    }

    /// <summary>
    /// The time is minutes left in period 1; the wall time is always Start, whatever the minutes.
    /// </summary>
    public static GameActionTimeInfoDto At(int minutesLeft) =>
        new() { Period = Period1, GameTime = TimeSpan.FromMinutes(minutesLeft), ActualTimeUtc = Start };

    /// <summary>Game details, rules, both rosters and the officials, then pregame, the first period and tip-off.</summary>
    public void SetUpAndTipOff()
    {
        // SetUpAndTipOff publishes 9 events, so the first field goal a test adds gets sequence 10.
        Publish(new GeneralGameDetailsUpdatedEventDtoV2(FixtureId, new GeneralGameInfoDtoV2 { Id = Id.WithQuadeTra(1, 9001) }));
        Publish(FibaRules());
        foreach (var (team, first) in new[] { (TeamIdDto.Team1, 1), (TeamIdDto.Team2, 11) })
        {
            // Team 1 gets players 1 to 5 and Team 2 gets players 11 to 15, all active, five per
            // team.
            Publish(new TeamPlayersUpdatedEventDtoV2(FixtureId, team,
                Enumerable.Range(first, 5).Select(p => new PlayerInfoDtoV2 { Id = Id.WithLiveStats(p), Pno = p, IsActive = true }).ToArray()));
        }
        Publish(new OfficialsUpdatedEventDtoV2(FixtureId, []));
        Publish(new PregameStartedEventDto(FixtureId));
        // Action ids 100 to 102 differ from the field-goal ids 1 and 2 the warehouse tests use, so
        // removing action 1 touches only the shot.
        Publish(new PeriodSetupEventDto { ActionId = 100, Period = Period1 });
        Publish(new MatchStartedEventDto { ActionId = 101 });
        Publish(new PeriodStartedEventDto { ActionId = 102, Period = Period1 });
    }

    /// <summary>
    /// Every field goal is at 9 minutes left in the inside-center area; its value comes from Points
    /// alone. It counts as made unless made is false.
    /// </summary>
    public void FieldGoal(int id, TeamIdDto team, ScoringPointsDto points, bool made = true) =>
        Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, GameTime = At(9), TeamId = team, Succeeded = made,
            Location = new CourtLocationInfoDto { Points = points, Area = CourtAreaDto.InsideCenter }
        });

    /// <summary>
    /// Timeouts are counted by half, with 2 in the first half, 3 in the second and 1 in overtime;
    /// the per-period maxima are 0. The bonus starts after 4 team fouls, with one-and-one set to 0,
    /// and only full timeouts are available.
    /// </summary>
    public static GameRulesUpdatedEventDto FibaRules() => new()
    {
        GameRules = new GameRulesInfoDto
        {
            NumberOfPeriods = 4,
            PeriodLength = TimeSpan.FromMinutes(10),
            OverTimePeriodLength = TimeSpan.FromMinutes(5),
            NumberOfAllowedPersonalFouls = 5,
            NumberOfTeamFoulsBeforeOneAndOne = 0,
            NumberOfTeamFoulsBeforeBonus = 4,
            BreakPeriodLength = TimeSpan.FromMinutes(2),
            BreakHalfLength = TimeSpan.FromMinutes(15),
            ShotClockLength = TimeSpan.FromSeconds(24),
            NumberOfAllowedTechnicalFouls = 2,
            EfficiencyFormula = "",
            IsCourtLocationForTurnoverSupported = true,
            IsCourtLocationForFoulSupported = true,
            IsCourtLocationForShotSupported = true,
            IsTurnoverEnabled = true,
            IsBallPossessionEnabled = true,
            IsShootingDirectionEnabled = true,
            IsTeamBenchLocationEnabled = true,
            TimeoutCountingStyle = TimeoutCountingStyleDto.Half,
            MaxTimeoutsCountPeriod1 = 0,
            MaxTimeoutsCountPeriod2 = 0,
            MaxTimeoutsCountPeriod3 = 0,
            MaxTimeoutsCountPeriod4 = 0,
            MaxTimeoutsCountHalf1 = 2,
            MaxTimeoutsCountHalf2 = 3,
            MaxTimeoutsCountOvertime = 1,
            AvailableTimeoutTypes = [ActionSubtypeDto.Full],
            IsDeadBallRegistrationEnabled = false,
            JumpBallStartsOvertimePeriods = false,
            RegisterReboundForShotClockViolation = false,
            PossessionHandling = PossessionHandlingDto.Fiba,
            IsDeadBallAfterJumpBallTeamRebound = false,
            IsDeadBallReboundAfterShotClockViolation = false
        }
    };
}
