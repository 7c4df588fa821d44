/*
 * Owns one in-memory stream and a running sequence number for a single fixture. Tests build
 * aggregators on Stream, call Start and then publish. Publish stamps the fixture id and the next
 * number on each event before handing it to the stream. At builds an action time inside a
 * 10-minute period, and FibaRules builds the rules event the tests publish first.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.DataContracts.Events;

namespace Basketball.Aggregators.Tests;

/// <summary>
/// Plays basketball events into the aggregators as the game host does: one in-memory event
/// stream, each event numbered in sequence.
/// </summary>
internal sealed class Game
{
    /// <summary>
    /// Every event and every read model query in the tests uses this one fixture.
    /// </summary>
    public const string FixtureId = "fixture-1";

    /// <summary>
    /// Counts per Game instance, starting at 0 and pre-incremented, so the first published event is
    /// number 1.
    /// </summary>
    private int _sequenceNo;

    public InMemoryEventStreamSubscriber Stream { get; } = new();

    /// <summary>
    /// The host bootstraps each fixture (here from an empty history) once the aggregators are
    /// subscribed, and only then streams its live events.
    /// </summary>
    public void Start() => Stream.Bootstrap(FixtureId);

    /// <summary>
    /// Overwrites FixtureId and SequenceNo on the event it is given, so the caller's object is
    /// changed.
    /// </summary>
    public void Publish(EventDto @event)
    {
        @event.FixtureId = FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        Stream.PublishEvent(@event);
    }

    /// <summary>
    /// GameTime is set to minutesLeft minutes. For example At(1, 9) is period 1 with GameTime 9:00,
    /// in a period of 10 minutes.
    /// </summary>
    public static GameActionTimeInfoDto At(int period, int minutesLeft) =>
        new() { Period = new PeriodInfoDto(period, TimeSpan.FromMinutes(10), false), GameTime = TimeSpan.FromMinutes(minutesLeft) };

    /// <summary>
    /// Four 10-minute periods and five allowed personal fouls. The bonus comes after four team
    /// fouls, and two technicals are allowed. Timeouts are counted by half, two in the first half
    /// and three in the second, so the per-period maximums are left at 0.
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
