/*
 * Builds the model for the player and team statistics report for one fixture. It reads box
 * statistics up to a given game time, half scores, substitutions from the play-by-play and the
 * team rosters. It records substitutions on the roster players, then separates players who came
 * off the bench from starters. Translators turn each source into its report section. The base
 * class renders the result through the Razor template named here.
 */
using System.Runtime.CompilerServices;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.Shared;
using RazorLight;
using Player = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Player;
using Substitution = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Substitution;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.PlayerTeamStatisticsReport;

public sealed class PlayerTeamStatisticsReportGenerator : ReportGeneratorBase
{
    private const string PlayerTeamStatisticsTemplateName = "Reports.MainReportTemplate.cshtml";

    /// <summary>
    /// Passed with the fixture id to the box stats calculator, which limits the statistics to this
    /// point of the game.
    /// </summary>
    public TimeSpan CurrentGameTime { get; init; }
    public OfficialType[] AvailableOfficials { get; init; } = [];

    public PlayerTeamStatisticsReportGenerator(
        ReportDataAggregator reportDataAggregator,
        GameSetupAggregator gameSetupAggregator,
        BoxStatsCalculator boxStatsCalculator,
        PlayByPlayCalculator playByPlayCalculator,
        ScoreCalculator scoreCalculator,
        PhaseAggregator phaseAggregator,
        IRazorLightEngine engine) : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
    }

    protected override ReportModelBase CreateModel()
    {
        var boxStats = BoxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime);
        var halvesScores = ScoreCalculator.GetHalvesScores(FixtureId);
        // The play-by-play holds every kind of action, so OfType keeps only the substitution
        // entries.
        var substitutions = PlayByPlayCalculator.GetPlayByPlay(FixtureId).OfType<Substitution>().ToArray();
        var teamPlayers = GameSetupAggregator.GetTeamsPlayers(FixtureId);

        // Runs before the filter below, which reads each player's SubInTime, so anything recorded
        // here on these same player objects is visible there.
        SetSubstitutionsForPlayers(teamPlayers, substitutions);

        // For each team, keeps players who have a sub-in time and are not starters, so only bench
        // players who came on appear next to the starters. Where is lazy, so the filter runs when
        // Translate enumerates it.
        var playersSubstitutions = TeamsValue.Of(teamPlayers.GetPersons)
            .Map(players => players.Where(p => p.SubInTime.HasValue && !p.IsStarter));

        // Full-time standard statistics for both teams, built from the box stats and the
        // possession calculator in the report data.
        var standardTeamStatsResult = boxStats.ToFullTimeStandardStats(ReportData.PossessionCalculator, FixtureId);

        var model = new PlayerTeamStatisticsModel
        {
            TeamOneDetails = GetTeamOne().Translate(GetTeamOneFormation(), teamPlayers.TeamOnePersons),
            TeamTwoDetails = GetTeamTwo().Translate(GetTeamTwoFormation(), teamPlayers.TeamTwoPersons),
            TeamOneBoxStats = ModelTranslator.Translate(boxStats.TeamOneBoxStats, teamPlayers.GetTeamOneStarters(), playersSubstitutions.TeamOneValue),
            TeamTwoBoxStats = ModelTranslator.Translate(boxStats.TeamTwoBoxStats, teamPlayers.GetTeamTwoStarters(), playersSubstitutions.TeamTwoValue),
            TeamOneStandardStats = standardTeamStatsResult.TeamOneValue,
            TeamTwoStandardStats = standardTeamStatsResult.TeamTwoValue,
            ScoringByHalves = halvesScores.Translate(),
            PenaltyShootoutScoring = ScoreCalculator.GetPenaltyShootout(FixtureId).Translate(teamPlayers),
            AvailableOfficials = AvailableOfficials
        };

        return model;
    }

    /// <summary>
    /// Same template key as the referee report, so both reports render through one main template.
    /// </summary>
    protected override string TemplateKey => PlayerTeamStatisticsTemplateName;
}
