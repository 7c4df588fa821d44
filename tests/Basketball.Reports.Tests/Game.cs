/*
 * Builds a single-fixture game in memory and feeds it events so that the report services have
 * something to read. The constructor wires the setup, action-log and state aggregators and the
 * players-on-court model to one event stream. It layers the game aggregator, box score, score and
 * play-by-play services on top of them and bootstraps the stream for the fixture. It then
 * publishes the rules, licence options, general details, both teams with six players each and the
 * two starting fives. Each helper publishes further events through Publish, which stamps the
 * fixture id and the next sequence number. The class is also its own ruleset provider, choosing
 * FIBA or ALTAVAN defaults.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using QuadeTra.LiveStats.DataContracts.Events;
using Microsoft.Extensions.Logging.Abstractions;
using Altavan = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Reports.Tests;

/// <summary>
/// A FIBA game recorded into the aggregators the desktop program registers (one in-memory event
/// stream, each event numbered in sequence), with the services the reports read from.
/// </summary>
internal sealed class Game : IGameRulesetProvider
{
    /// <summary>
    /// Every event and every report context in the tests uses this one id.
    /// </summary>
    public const string FixtureId = "fixture-1";

    /// <summary>
    /// The last sequence number given out. Publish pre-increments it, so the first event published
    /// gets 1.
    /// </summary>
    private int _sequenceNo;
    /// <summary>
    /// Handed to every aggregator that reads events, so one published event is offered to all of
    /// them.
    /// </summary>
    private readonly InMemoryEventStreamSubscriber _stream = new();

    public GameAggregator GameAggregator { get; }
    public PlayersOnCourtReadModelAggregator PlayersOnCourt { get; }
    public BoxScoreService BoxScore { get; }
    public ScoreService Score { get; }
    public PlayByPlayService PlayByPlay { get; }
    public GameSetupAggregator Setup { get; }
    public ActionLogAggregator ActionLog { get; }
    public GameStateAggregator State { get; }

    private readonly bool _altavan;
    /// <summary>
    /// Ignores the fixture id and builds a new ruleset on each call, so the null passed by
    /// GetDefaultGameRuleset makes no difference.
    /// </summary>
    public IGameRuleset GetGameRuleset(string fixtureId) => _altavan ? new Altavan.LiveStatsRuleset() : new Fiba.LiveStatsRuleset();
    public IGameRuleset GetDefaultGameRuleset() => GetGameRuleset(null);

    /// <summary>Under the FIBA rules, or the ALTAVAN ones (whose reports the ALTAVAN generators serve).</summary>
    public Game(bool altavan = false)
    {
        // Assigned first, so any ruleset requested while the aggregators below are built already
        // matches the flag.
        _altavan = altavan;
        var resolver = new EventV1BackwardsResolver();
        Setup = new GameSetupAggregator(_stream, resolver);
        // Takes this class as its ruleset provider, which is why _altavan is set above.
        ActionLog = new ActionLogAggregator(_stream, resolver, this);
        State = new GameStateAggregator(_stream);
        // Built from the three aggregators above, which is why they come first. The box score,
        // score and play-by-play services below are built on it in turn.
        GameAggregator = new GameAggregator(ActionLog, State, Setup);
        PlayersOnCourt = new PlayersOnCourtReadModelAggregator(_stream);
        // Plus-minus is calculated the FIBA way under both rulesets.
        BoxScore = new BoxScoreService(PlayersOnCourt, PlusMinusCalculationType.Fiba, GameAggregator, new StatisticsService(GameAggregator));
        Score = new ScoreService(GameAggregator, new FibaLegacyScoringStatsCalculator());
        PlayByPlay = new PlayByPlayService(NullLogger<PlayByPlayService>.Instance, PlayersOnCourt, GameAggregator);
        // Bootstrapped after every subscriber has been constructed and before the first Publish.
        _stream.Bootstrap(FixtureId);

        // The rules go first, so they take sequence number 1 and come ahead of the teams and
        // players in the stream.
        Publish(Rules());
        Publish(new LicenseOptionsSetEventDto(FixtureId, new LicenseOptionsDto { ShowEfficiency = true }));
        Publish(new GeneralGameDetailsUpdatedEventDtoV2(FixtureId, new GeneralGameInfoDtoV2 { CompetitionName = "Cup", ScheduledOn = new DateTime(2026, 3, 5, 18, 0, 0) }));
        // Team one gets players 1 to 6 and team two gets 11 to 16, matching the starting fives
        // published below.
        Team(TeamIdDto.Team1, "Hosts", 1);
        Team(TeamIdDto.Team2, "Visitors", 11);
        // The starting fives are created without a fixture id or sequence number; Publish fills
        // both in.
        Publish(new StartingFiveUpdatedEventDto { Team1StartingFive = [1, 2, 3, 4, 5], Team2StartingFive = [11, 12, 13, 14, 15] });
    }

    /// <summary>
    /// Returns a new tracker on every call. It uses this class as the ruleset provider and Setup
    /// for foul notation.
    /// </summary>
    public FoulTracker FoulTracker() => new(new FoulNotationCalculator(this, Setup), new DisqualificationProcessor(), this);

    public void Publish(EventDto @event)
    {
        // Overwrites any fixture id the caller set. Events are numbered in publish order, so the
        // third event published gets SequenceNo 3.
        @event.FixtureId = FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        _stream.PublishEvent(@event);
    }

    /// <summary>Team one's players are 1-6, team two's 11-16; the first five of each start.</summary>
    private void Team(TeamIdDto team, string name, int firstPlayer)
    {
        // ShortCode is the first three letters upper-cased, HOS for Hosts and VIS for Visitors, so
        // the name needs at least three characters.
        Publish(new TeamGeneralInfoUpdatedEventDtoV2(FixtureId, team, new TeamGeneralInfoDtoV2 { Name = name, ShortCode = name[..3].ToUpperInvariant() }));
        // Range(firstPlayer, 6) gives six numbers, for example 11 to 16 for firstPlayer 11. Pno
        // and the shirt number both equal that number, and every player is active.
        Publish(new TeamPlayersUpdatedEventDtoV2(FixtureId, team, Enumerable.Range(firstPlayer, 6)
            .Select(p => new PlayerInfoDtoV2 { Id = Id.WithLiveStats(p), Pno = p, ShirtNumber = p.ToString(), Name = "P", Surname = $"Player{p}", IsActive = true }).ToArray()));
    }

    public void StartPeriod(int number)
    {
        // Every period is ten minutes long and is not overtime.
        var period = new PeriodInfoDto(number, TimeSpan.FromMinutes(10), false);
        // The action ids are 1000 + 2n and 1001 + 2n. Period 1 gets 1002 and 1003 and period 4
        // gets 1008 and 1009, so ids never collide across periods and stay below the 2000 and 2001
        // used by Complete.
        Publish(new PeriodSetupEventDto { ActionId = 1000 + number * 2, Period = period });
        Publish(new PeriodStartedEventDto { ActionId = 1001 + number * 2, Period = period });
    }

    /// <summary>
    /// Always places the action in period 1, whatever period has been started. The clock reading is
    /// the minutes left, so 9 means nine of the ten minutes remain.
    /// </summary>
    private static GameActionTimeInfoDto At(int minutesLeft) =>
        new() { Period = new PeriodInfoDto(1, TimeSpan.FromMinutes(10), false), GameTime = TimeSpan.FromMinutes(minutesLeft) };

    public void FieldGoal(int id, TeamIdDto team, long player, bool made, ScoringPointsDto points, int minutesLeft = 9)
    {
        // Registers the shot first and then allocates it to the player in a second event under the
        // same GameActionId. X and Y are always 10 and 50.
        Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = id, TeamId = team, Succeeded = made, Location = new CourtLocationInfoDto { Points = points, X = 10, Y = 50 },
            GameTime = At(minutesLeft)
        });
        Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = id, PlayerId = player });
    }

    public void Foul(int id, TeamIdDto team, long player, ActionSubtypeDto type)
    {
        // Every foul is placed at five minutes left in period 1. A second event under the same id
        // allocates it to the player.
        Publish(new FoulRegisteredEventDto { GameActionId = id, GameTime = At(5), TeamId = team, FoulType = type });
        Publish(new FoulAllocatedEventDto { GameActionId = id, PlayerId = player });
    }

    /// <summary>The game is finished and then completed (signed off), as the scorer's table closes it.</summary>
    public void Complete()
    {
        // Finishing and completing are separate events with fixed action ids above every period
        // id. No flagged actions are reported.
        Publish(new MatchFinishedEventDto { ActionId = 2000 });
        Publish(new MatchCompletedEventDto { ActionId = 2001, FlaggedActionsCount = 0 });
    }

    /// <summary>Team one's player 5 goes out for player 6.</summary>
    public void Substitution(int minutesLeft) => Publish(new SubstitutionsRegisteredEventDto
    {
        SubstitutionGroupId = Guid.NewGuid(), GameTime = At(minutesLeft),
        Team1PlayerSubstitutions = [new PlayerSubstitutionDto(2, SubstitutionTypeDto.Out, 5), new PlayerSubstitutionDto(3, SubstitutionTypeDto.In, 6)],
        Team1PlayersOnCourt = [1, 2, 3, 4, 6], Team2PlayerSubstitutions = [], Team2PlayersOnCourt = [11, 12, 13, 14, 15]
    });

    /// <summary>
    /// Four ten-minute periods and five-minute overtimes, with five personal fouls allowed and the
    /// bonus after four team fouls. Timeouts are counted by half: two in the first half, three in
    /// the second and one per overtime, and only full timeouts are available.
    /// </summary>
    private static GameRulesUpdatedEventDto Rules() => new()
    {
        GameRules = new GameRulesInfoDto
        {
            NumberOfPeriods = 4, PeriodLength = TimeSpan.FromMinutes(10), OverTimePeriodLength = TimeSpan.FromMinutes(5),
            NumberOfAllowedPersonalFouls = 5, NumberOfTeamFoulsBeforeOneAndOne = 0, NumberOfTeamFoulsBeforeBonus = 4, BreakPeriodLength = TimeSpan.FromMinutes(2),
            BreakHalfLength = TimeSpan.FromMinutes(15), ShotClockLength = TimeSpan.FromSeconds(24), NumberOfAllowedTechnicalFouls = 2,
            EfficiencyFormula = "", IsCourtLocationForTurnoverSupported = true, IsCourtLocationForFoulSupported = true,
            IsCourtLocationForShotSupported = true, IsTurnoverEnabled = true, IsBallPossessionEnabled = true, IsShootingDirectionEnabled = true,
            IsTeamBenchLocationEnabled = true, TimeoutCountingStyle = TimeoutCountingStyleDto.Half, MaxTimeoutsCountPeriod1 = 0,
            MaxTimeoutsCountPeriod2 = 0, MaxTimeoutsCountPeriod3 = 0, MaxTimeoutsCountPeriod4 = 0, MaxTimeoutsCountHalf1 = 2,
            MaxTimeoutsCountHalf2 = 3, MaxTimeoutsCountOvertime = 1, AvailableTimeoutTypes = [ActionSubtypeDto.Full],
            IsDeadBallRegistrationEnabled = false, JumpBallStartsOvertimePeriods = false, RegisterReboundForShotClockViolation = false,
            PossessionHandling = PossessionHandlingDto.Fiba, IsDeadBallAfterJumpBallTeamRebound = false, IsDeadBallReboundAfterShotClockViolation = false
        }
    };
}
