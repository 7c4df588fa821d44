/*
 * Holds everything the Altavan box score template needs for one game. This covers game and team
 * details, per-half tallies for scoring, shots, corners, saves and fouls, team and goalkeeper
 * stats, scoring and booking events, and penalty shootout data. The constructor gives every
 * reference-typed property an empty or zero value, so a new model has no null sections before its
 * setters fill it. ReportPhase can only be set at initialization, and it decides whether the
 * penalty shootout parts are shown.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.AltavanGameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanBoxScoreReport;

public sealed class AltavanBoxScoreModel : AltavanReportModelBase
{
    /// <summary>
    /// Empty arrays and default objects stand in for null, so code reading an unfilled model finds
    /// empty collections rather than null references. GameEnded and IsPenaltyShootoutEnded stay
    /// false, and ReportPhase stays null.
    /// </summary>
    public AltavanBoxScoreModel()
    {
        GameDetails = new GameDetails();
        HomeTeam = new Team();
        AwayTeam = new Team();
        ShotsByHalves = new();
        ScoringByHalves = new();
        CornersByHalves = new();
        SavesByHalves = new();
        FoulsByHalves = new();
        HomeTeamBoxStats = new TeamBoxStats();
        AwayTeamBoxStats = new TeamBoxStats();
        HomeTeamGoalkeepersStats = [];
        AwayTeamGoalkeepersStats = [];
        HomeTeamPlayersOnlyPlayedInPenaltyShootout = [];
        AwayTeamPlayersOnlyPlayedInPenaltyShootout = [];
        ScoringEvents = [];
        Bookings = [];
        PenaltyShootoutScoring = new PenaltyShootoutScoring();
        HomeTeamStandardStats = new StandardTeamStats();
        AwayTeamStandardStats = new StandardTeamStats();
        Venue = string.Empty;
        // The shootout score starts at Stats.Zero, even for games that never reach a shootout.
        PenaltyShootoutScore = Stats.Zero;
        // Until another formatter is assigned, results are formatted as an in-progress game.
        GameResultFormatter = new InProgressGameResultFormatter();
    }

    public GameDetails GameDetails { get; set; }

    public Team HomeTeam { get; set; }

    public Team AwayTeam { get; set; }

    public StatsByHalves ScoringByHalves { get; set; }

    public StandardTeamStats HomeTeamStandardStats { get; set; }

    public StandardTeamStats AwayTeamStandardStats { get; set; }

    public TeamBoxStats HomeTeamBoxStats { get; set; }

    public TeamBoxStats AwayTeamBoxStats { get; set; }

    public PlayerStats[] HomeTeamGoalkeepersStats { get; set; }

    public PlayerStats[] AwayTeamGoalkeepersStats { get; set; }

    public PlayerStats[] HomeTeamPlayersOnlyPlayedInPenaltyShootout { get; set; }

    public PlayerStats[] AwayTeamPlayersOnlyPlayedInPenaltyShootout { get; set; }

    public StatsByHalves ShotsByHalves { get; set; }

    public StatsByHalves CornersByHalves { get; set; }

    public StatsByHalves SavesByHalves { get; set; }

    public StatsByHalves FoulsByHalves { get; set; }

    public ScoringEvent[] ScoringEvents { get; set; }

    public BookingEvent[] Bookings { get; set; }

    public PenaltyShootoutScoring PenaltyShootoutScoring { get; set; }

    public Stats PenaltyShootoutScore { get; set; }

    public IGameResultFormatter GameResultFormatter { get; set; }

    public bool GameEnded { get; set; }

    public bool IsPenaltyShootoutEnded { get; set; }

    public string Venue { get; set; }

    public Phase? ReportPhase { get; init; }

    /// <summary>
    /// True for the penalty shootout phase and also when no phase was given, so a model built
    /// without ReportPhase shows the shootout sections; any other phase hides them.
    /// </summary>
    public bool ShowPenaltyShootoutSections => ReportPhase == Phase.PenaltyShootout || ReportPhase == null;
}
