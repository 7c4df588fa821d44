/*
 * Sends domain commands through the real command handlers against an in-memory event store with
 * the FIBA ruleset. Send stamps each command with the fixture id and fresh ids, then creates the
 * handler by reflection with the repository as its only constructor argument. Events counts the
 * stored events before and after a command and returns only the new ones. SetUp sends game
 * information, teams, players, starting fives and pregame in that order, and Started adds a match
 * start at the fixed Start time. At turns a remaining-clock reading into a ClockTime whose wall
 * time follows from that fixed start.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using FixtureRepository = QuadeTra.LiveStats.Basketball.Domain.FixtureRepository;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.EventStore;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Domain.Tests;

// A basketball fixture run through the domain's own command handlers over an in-memory event
// store with the FIBA live-stats ruleset: the game is set up and started, then each test sends its
// commands and reads the events they stored.
public sealed class FixtureGame
{
    public const string FixtureId = "F1";
    /// <summary>
    /// Each team has six players: the first five start, and the sixth is the bench player the
    /// substitution tests bring on.
    /// </summary>
    public static readonly long[] Team1 = [11, 12, 13, 14, 15, 16];
    public static readonly long[] Team2 = [21, 22, 23, 24, 25, 26];
    public static readonly DateTime Start = new(2026, 1, 1, 18, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The repository writes to this store, and Events reads it back to find what a command added.
    /// </summary>
    public InMemoryEventStore Store { get; } = new();
    public FixtureRepository Repository { get; }

    public FixtureGame()
    {
        Repository = new FixtureRepository(Store,
            new DefaultGameRulesetProvider(new Fiba.LiveStatsRuleset(), null, null), new EventV1BackwardsResolver());
    }

    /// <summary>
    /// Overwrites FixtureId, Id and CorrelationId, so callers set only the command's own fields and
    /// each call gets new Guids. Activator needs a public handler constructor that takes the
    /// repository; any exception the handler throws, such as DomainException, reaches the caller.
    /// </summary>
    public void Send<THandler>(Command command) where THandler : ICommandHandler
    {
        command.FixtureId = FixtureId;
        command.Id = Guid.NewGuid();
        command.CorrelationId = Guid.NewGuid();
        var handler = (ICommandHandler)Activator.CreateInstance(typeof(THandler), Repository)!;
        handler.Execute(command);
    }

    /// <summary>Runs the command and returns the events it stored.</summary>
    public Event[] Events<THandler>(Command command) where THandler : ICommandHandler
    {
        // Example: if 12 events are stored before and the command stores 2 more, Load returns 14
        // and Skip(12) yields those 2.
        var before = Store.Load(FixtureId).Length;
        Send<THandler>(command);
        return Store.Load(FixtureId).Skip(before).ToArray();
    }

    /// <summary>
    /// Returns this so a test can construct and set up a game in one expression.
    /// </summary>
    public FixtureGame SetUp()
    {
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup.UpdateGeneralGameInformationCommandHandler>(
            new UpdateGeneralGameInformationCommand { LicenseOptions = new LicenseOptions(null, null, false), GameRules = Rules() });
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup.UpdateTeamsCommandHandler>(new UpdateTeamsCommand
        {
            Team1Details = Team(1, "Home", "HOM", "FFFFFF"), Team2Details = Team(2, "Away", "AWY", "000000")
        });
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup.UpdatePlayersCommandHandler>(new UpdatePlayersCommand
        {
            Team1Players = Team1.Select(Player).ToArray(), Team2Players = Team2.Select(Player).ToArray(),
            Team1ShirtSet = ShirtSet.Home, Team2ShirtSet = ShirtSet.Away
        });
        // The ranges select 11 to 15 and 21 to 25, which leaves 16 and 26 on the bench.
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions.SetStartingFiveCommandHandler>(
            new SetStartingFiveCommand { Team1StartingFive = Team1[..5], Team2StartingFive = Team2[..5] });
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl.StartPregameCommandHandler>(new StartPregameCommand());
        return this;
    }

    /// <summary>
    /// Builds on SetUp, so a started game has gone through every setup step before the match-start
    /// command.
    /// </summary>
    public FixtureGame Started()
    {
        SetUp();
        Send<QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl.StartMatchCommandHandler>(
            new StartMatchCommand { TimeStampUtc = Start });
        return this;
    }

    /// <summary>
    /// The clock reads minutes:seconds remaining, and the wall time is Start plus the minutes
    /// already played of the 10-minute period; seconds do not affect the wall time. Example: At(9,
    /// 30) gives a 9:30 clock at Start + 1 minute, and At(8, 0) gives Start + 2 minutes.
    /// </summary>
    public static ClockTime At(int minutes, int seconds) => new(new TimeSpan(0, minutes, seconds), Start.AddMinutes(10 - minutes));

    /// <summary>
    /// Team 1 gets the id pair (1, 100) and team 2 gets (2, 200).
    /// </summary>
    private static TeamGeneralInfo Team(long id, string name, string code, string color) => new()
    {
        TeamId = Id.WithQuadeTra(id, id * 100), Name = name, ShortName = name, ShortCode = code, LongCode = code, PrimaryColor = color, SecondaryColor = color
    };

    /// <summary>
    /// The shirt number is the id's last digit: 11 to 16 give "1" to "6". Numbers are therefore
    /// unique within a team but repeat across the two teams.
    /// </summary>
    private static Player Player(long id) => new()
    {
        Id = Id.WithQuadeTra(id, id * 100), Name = "N" + id, Surname = "S" + id, ShirtNumber = (id % 10).ToString(),
        IsActive = true, License = "L" + id
    };

    /// <summary>
    /// Four 10-minute periods, matching the 10 that At subtracts from. Court locations are enabled
    /// for shots, fouls and turnovers, which the location-based shot and foul tests rely on.
    /// </summary>
    private static GameRulesInfo Rules() => new()
    {
        NumberOfPeriods = 4, PeriodLength = TimeSpan.FromMinutes(10), OverTimePeriodLength = TimeSpan.FromMinutes(5),
        NumberOfAllowedPersonalFouls = 5, NumberOfTeamFoulsBeforeOneAndOne = 4, NumberOfTeamFoulsBeforeBonus = 4,
        BreakPeriodLength = TimeSpan.FromMinutes(2), BreakHalfLength = TimeSpan.FromMinutes(15),
        ShotClockLength = TimeSpan.FromSeconds(24), NumberOfAllowedTechnicalFouls = 2, EfficiencyFormula = "",
        TimeoutCountingStyle = default, MaxTimeoutsCountPeriod1 = 2, MaxTimeoutsCountPeriod2 = 2,
        MaxTimeoutsCountPeriod3 = 3, MaxTimeoutsCountPeriod4 = 3, MaxTimeoutsCountHalf1 = 2, MaxTimeoutsCountHalf2 = 3,
        MaxTimeoutsCountOvertime = 1, AvailableTimeoutTypes = [], IsDeadBallRegistrationEnabled = true,
        JumpBallStartsOvertimePeriods = false, UseShotClockViolationInsteadOf24Sec = false,
        PossessionHandlingPerPeriod = PossessionHandling.Fiba, IsDeadBallAfterJumpBallTeamRebound = false,
        IsDeadBallReboundAfterShotClockViolation = false, IsTurnoverCourtLocationSupported = true,
        IsFoulCourtLocationSupported = true, IsShotCourtLocationSupported = true, IsTurnoverEnabled = true,
        IsBallPossessionEnabled = true, IsShootingDirectionEnabled = true, IsTeamBenchLocationEnabled = true
    };
}
