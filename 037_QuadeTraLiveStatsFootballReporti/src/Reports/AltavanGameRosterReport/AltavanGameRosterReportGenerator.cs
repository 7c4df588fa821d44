/*
 * Builds the model for the Altavan game roster report of one team in one fixture. It reads game
 * details, the team, its active staff and players, and the opponent's name from the game setup
 * aggregator. It translates staff and players into report models and names the Razor template used
 * to render them. TeamId must be set at initialization, because CreateModel reads it together with
 * the inherited FixtureId.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using RazorLight;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanGameRosterReport;

public sealed class AltavanGameRosterReportGenerator : ReportGeneratorBase
{
    /// <summary>
    /// Resource path of the Razor template, returned through TemplateKey.
    /// </summary>
    private const string AltavanGameRosterReportTemplateName = "Reports.AltavanGameRosterReport.AltavanGameRosterReportTemplate.cshtml";

    public TeamId TeamId { get; init; }

    public AltavanGameRosterReportGenerator(ReportDataAggregator reportDataAggregator, GameSetupAggregator gameSetupAggregator, BoxStatsCalculator boxStatsCalculator,
        PlayByPlayCalculator playByPlayCalculator, ScoreCalculator scoreCalculator, PhaseAggregator phaseAggregator, IRazorLightEngine engine)
        : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
    }

    protected override ReportModelBase CreateModel()
    {
        var gameDetails = GameSetupAggregator.GetGameDetails(FixtureId);
        // The team may be null; the initializer below then leaves TeamName null and TeamOfficials
        // empty.
        var team = GameSetupAggregator.GetTeam(FixtureId, TeamId);

        // Inactive staff are left out, and a missing team or staff list gives an empty officials
        // array rather than null. The opponent is looked up by TeamId.Opponent(), and its name is
        // null if that team is missing.
        return new AltavanGameRosterModel
        {
            Pitch = gameDetails.Pitch,
            ScheduledOn = gameDetails.ScheduledOn,
            TeamName = team?.Name,
            TeamOfficials = team?.Staff?.Where(s => s.IsActive).Select(ModelTranslator.Translate).ToArray() ?? [],
            Players = GameSetupAggregator.GetActivePlayers(FixtureId, TeamId).Select(ModelTranslator.Translate).ToArray(),
            OpponentTeamName = GameSetupAggregator.GetTeam(FixtureId, TeamId.Opponent())?.Name
        };
    }

    protected override string TemplateKey => AltavanGameRosterReportTemplateName;
}
