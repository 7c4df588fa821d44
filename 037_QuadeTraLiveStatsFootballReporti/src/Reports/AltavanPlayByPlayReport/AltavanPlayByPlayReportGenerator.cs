/*
 * Builds the data model for a play-by-play report that covers one chosen match phase. CreateModel
 * reads teams, players, staff and the phase list for the current fixture from the injected
 * aggregators. It picks the phases to report, then fetches their play-by-play actions. A
 * PlayByPlayTranslator, fed the team, player and staff data plus the players-on-pitch aggregator,
 * turns those actions into report actions. TemplateKey names the Razor template that goes with
 * this model.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Shared;
using RazorLight;
using System.Linq;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;

/// <summary>
/// Callers set ReportPhase through its init accessor when building the generator, since CreateModel
/// uses it to choose which actions to include.
/// </summary>
public sealed class AltavanPlayByPlayReportGenerator : ReportGeneratorBase
{
    private const string AltavanPlayByPlayTemplateName = "Reports.AltavanPlayByPlayReport.AltavanPlayByPlayReportTemplate.cshtml";
    /// <summary>
    /// Held here because the base constructor does not take it, and the translator needs it to work
    /// out who is on the pitch.
    /// </summary>
    private readonly PlayersOnPitchAggregator _playersOnPitchAggregator;
    public Phase ReportPhase { get; init; }
    public AltavanPlayByPlayReportGenerator(ReportDataAggregator reportDataAggregator
                                         , GameSetupAggregator gameSetupAggregator
                                         , BoxStatsCalculator boxStatsCalculator
                                         , PlayByPlayCalculator playByPlayCalculator
                                         , ScoreCalculator scoreCalculator
                                         , PlayersOnPitchAggregator playersOnPitchAggregator, PhaseAggregator phaseAggregator, IRazorLightEngine engine) 
        : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
        _playersOnPitchAggregator = playersOnPitchAggregator;
    }
    
    protected override ReportModelBase CreateModel()
    {
        var homeTeamId = GetHomeTeamId();
        var awayTeamId = GetAwayTeamId();
        var teamsPlayers = GameSetupAggregator.GetTeamsPlayers(FixtureId);
        var teamsStaff = GameSetupAggregator.GetTeamsStaff(FixtureId);

        var teams = TeamsValue.Of(GetTeamOne(), GetTeamTwo()).Map(ModelTranslator.Translate);
        // This is the last phase before any shootout. For phases [A, B, PenaltyShootout] it gives
        // B. LINQ Last throws if every phase is PenaltyShootout or the list is empty.
        var gameEndPhase = PhaseAggregator.GetPhases(FixtureId).Last(p => p != Phase.PenaltyShootout);

        var reportedPhases = new List<Phase>
        {
            ReportPhase
        };
        // The shootout is added only to the report for the final regular phase, so its actions
        // show up once and in no earlier phase's report. With the example above, ReportPhase B
        // gives [B, PenaltyShootout], while ReportPhase A gives [A].
        if (gameEndPhase == ReportPhase)
        {
            reportedPhases.Add(Phase.PenaltyShootout);
        }
        
        var playByPlayActions = PlayByPlayCalculator.GetPlayByPlayWithPhaseActions(FixtureId, reportedPhases.ToArray());
        // A new translator is made on each call, so it holds state for this fixture's data only.
        var playByPlayTranslator = new PlayByPlayTranslator(homeTeamId, awayTeamId, teams, _playersOnPitchAggregator,
                                                            teamsPlayers, teamsStaff);

        return new AltavanPlayByPlayModel
        {
            ReportPhase = ReportPhase,
            HomeTeamId = homeTeamId,
            AwayTeamId = awayTeamId,
            
            HomeTeam = teams.GetTeamValue(homeTeamId),
            AwayTeam = teams.GetTeamValue(awayTeamId),
            
            HomeTeamStarters = teamsPlayers.GetTeamStarters(homeTeamId).ToArray(),
            AwayTeamStarters = teamsPlayers.GetTeamStarters(awayTeamId).ToArray(),

            PlayByPlayActions = playByPlayTranslator.TranslatePlayByPlay(FixtureId, playByPlayActions)
        };
    }

    protected override string TemplateKey => AltavanPlayByPlayTemplateName;
    
}
