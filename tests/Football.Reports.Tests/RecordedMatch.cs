/*
 * Records a full football match through the Fixture aggregate and feeds its events to the
 * aggregators and report generators the way the program wires them. Record plays the match and
 * returns its transaction events. The constructor stamps them all with FixtureId, builds every
 * aggregator on one in-memory subscriber and only then calls Bootstrap. It then joins the Razor
 * engine, the print manager over a SQLite settings file and the PDF generator into a
 * ReportsManager. Reports, PrintManager and Factory are what tests use.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.Possession;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Reporting;
using RazorLight;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;
using Rules = QuadeTra.LiveStats.Football.Domain.Setup.Rules;
using TeamDetails = QuadeTra.LiveStats.Football.Domain.Setup.TeamDetails;
using Staff = QuadeTra.LiveStats.Football.Domain.Setup.Staff;
using GameDetails = QuadeTra.LiveStats.Football.Domain.Setup.GameDetails;

namespace Football.Reports.Tests;

/// <summary>
/// A football match recorded through the game aggregate (117), its events replayed through the
/// aggregators (107) and the reporting service (037) joined as the football program registers it.
/// </summary>
internal sealed class RecordedMatch
{
    public const string FixtureId = "f1";
    /// <summary>
    /// A fixed start time keeps the report times the same from run to run.
    /// </summary>
    private static readonly DateTime Now = new(2026, 1, 1, 15, 0, 0, DateTimeKind.Utc);

    public ReportsManager Reports { get; }
    public PrintManager PrintManager { get; }
    public ReportGeneratorFactory Factory { get; }

    // Rovers (team one) have players 1..12 and United (team two) 101..112; the first eleven start,
    // the first of each keeps goal.
    private static Player[] Squad(int first) => Enumerable.Range(first, 12).Select(id => new Player(id, null, null, "N", "S" + id,
        null, null, null, "ENG", id.ToString(), id == first ? PlayingPosition.GoalKeeper : PlayingPosition.Midfielder, false, true, id < first + 11, null, null)).ToArray();

    /// <summary>
    /// Only the names and the three-letter code differ between the two teams.
    /// </summary>
    private static TeamDetails Team(string name, string code) =>
        new(0, null, name, name, code, null, null, null, false, TeamAdvantage.None, null, null);

    /// <summary>
    /// Rovers score twice (Smith, player 9, then player 10), United have a saved shot from player
    /// 109 and player 105 is booked.
    /// </summary>
    public static IEnumerable<QuadeTra.LiveStats.DataContracts.Events.Event> Record()
    {
        // Rules, teams, players and game details must be set before ConfirmGameSetup, and the
        // kick-off team before KickOffGame.
        var fixture = new Fixture(FixtureId);
        fixture.UpdateRules(new Rules(2, TimeSpan.FromMinutes(45), TimeSpan.FromMinutes(15), false, false, 11, 5,
            TimeSpan.FromMinutes(15), TimeSpan.Zero, TimeSpan.Zero, null, false, false), false);
        var noStaff = new ReadOnlySet<Staff>(new HashSet<Staff>());
        fixture.UpdateTeamDetails(Team("Rovers", "ROV"), noStaff, Team("United", "UTD"), noStaff, false);
        fixture.UpdatePlayers(Squad(1), Squad(101), false);
        fixture.UpdateGameDetails(new GameDetails(7, "League", Now, "England", "Leeds", "Park", "Pitch 1", 500, false,
            PitchCondition.None, false, 1, null, WeatherCondition.Sun, 18, TemperatureUnit.Celsius), false);
        fixture.ConfirmGameSetup(Now, false);
        fixture.ChooseTeamForKickOff(Now, TeamId.TeamOne);
        fixture.KickOffGame(Now);

        // A goal added for TeamTwo is credited to the other side, as the aggregator tests show, so
        // both goals count for Rovers.
        var first = fixture.AddGoal(TimeSpan.FromMinutes(10), Now.AddMinutes(10), TeamId.TeamTwo);
        fixture.AllocateGoalToPlayer(first, TeamId.TeamOne, 9);
        var second = fixture.AddGoal(TimeSpan.FromMinutes(20), Now.AddMinutes(20), TeamId.TeamTwo);
        fixture.AllocateGoalToPlayer(second, TeamId.TeamOne, 10);
        fixture.AddShot(TimeSpan.FromMinutes(30), Now.AddMinutes(30), TeamId.TeamTwo);
        // The only shot's id is found among the transaction events; a second AddShot would make
        // Single throw.
        var shot = fixture.TransactionEvents.OfType<ShotAddedEvent>().Single().GameActionId;
        fixture.AllocateShotToPlayer(shot, 109);
        fixture.AssignShotOutcome(shot, ShotOutcome.OnTarget);
        // The save marks the shot as stopped by the keeper; the box score then reads United 0,
        // Rovers 2.
        fixture.AssignSaveOnShot(shot, true, false);
        var card = fixture.AwardCard(TimeSpan.FromMinutes(35), Now.AddMinutes(35), TeamId.TeamTwo, CardType.Yellow);
        fixture.AllocateCardToTeamMemberWithRecalculation(card, 105);

        // Every transaction event is cast to the shared base event so the subscriber can replay
        // it.
        return fixture.TransactionEvents.Cast<QuadeTra.LiveStats.DataContracts.Events.Event>().ToArray();
    }

    public RecordedMatch(bool altavan = true, string settingsFile = null)
    {
        var events = Record().ToArray();
        // Every event is given FixtureId so that the Bootstrap call below replays all of them.
        foreach (var e in events)
        {
            e.FixtureId = FixtureId;
        }

        // The aggregators share this subscriber; several calculators read from other aggregators,
        // not from the events, so the same instances are passed to each.
        var subscriber = new InMemoryEventStreamSubscriber(events);
        var gameSetup = new GameSetupAggregator(subscriber);
        var playByPlay = new PlayByPlayCalculator(new ActionLogAggregator(subscriber));
        var phases = new PhaseAggregator(subscriber);
        var onPitch = new PlayersOnPitchAggregator(subscriber);
        var playTime = new PlayerPlayTimeCalculator(playByPlay, onPitch, phases, gameSetup);
        var score = new ScoreCalculator(playByPlay, phases);
        var boxStats = new SoccerBoxStatsCalculator(playByPlay, onPitch, playTime, gameSetup);
        var reportData = new ReportDataAggregator(subscriber, new PossessionCalculator(new BallMovementAggregator(subscriber)));
        // Bootstrap runs only after every aggregator is attached to the subscriber.
        subscriber.Bootstrap(FixtureId);

        // The engine as the football program's reporting module builds it.
        var engine = new RazorLightEngineBuilder()
            .UseEmbeddedResourcesProject(typeof(ReportModelBase))
            .SetOperatingAssembly(typeof(ReportModelBase).Assembly)
            .ExcludeAssemblies("System.Formats.Nrbf")
            .UseMemoryCachingProvider()
            .Build();
        // Unless a file is given, each match gets a fresh settings database, so no settings are
        // applied at first.
        PrintManager = new PrintManager(SettingsStore(settingsFile ?? NewSettingsFile()));
        var factory = new ReportGeneratorFactory(reportData, gameSetup, boxStats, playByPlay, score, onPitch, phases, playTime, engine);
        var headerFooter = new ReportHeaderFooterGenerator(score, gameSetup, phases, PrintManager, engine);
        Factory = factory;
        var pdf = new ReportPdfGenerator(new WkHtmlToPdfOnPath());
        // The ALTAVAN creator also takes phases and game setup, which the international creator
        // does not.
        IReportCreator creator = altavan
            ? new AltavanReportCreator(phases, gameSetup, factory, headerFooter, pdf)
            : new FootballReportCreator(factory, headerFooter, pdf);
        Reports = new ReportsManager(creator, PrintManager);
    }

    /// <summary>The local store of the report settings, as the desktop base registers it.</summary>
    public static SQLiteReportsSettingsRepository SettingsStore(string file) =>
        new(NullLogger<SQLiteReportsSettingsRepository>.Instance, new SQLiteRepository(Options.Create(new SQLiteConfig(file, null))));

    /// <summary>
    /// A new Guid name in the temp folder gives each call its own database file; it is not deleted.
    /// </summary>
    public static string NewSettingsFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    /// <summary>Test helper: wkhtmltopdf as found on this machine's PATH.</summary>
    private sealed class WkHtmlToPdfOnPath : IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath() => "wkhtmltopdf";
    }
}
