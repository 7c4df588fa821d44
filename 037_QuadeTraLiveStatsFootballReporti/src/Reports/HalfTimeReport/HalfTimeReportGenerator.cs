/*
 * Builds the half-time report model for one fixture by overriding CreateModel and TemplateKey from
 * ReportGeneratorBase. It follows the same steps as the full-time generator but limits data to the
 * first half. It uses the half-time box stats and play-by-play, narrows the half scores with
 * ToHalfTimeScores, and keeps only first-half extra times. Substitutions are applied to the
 * players before substitutes are derived and before any translation reads player data. It builds
 * no penalty-shootout section.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Shared;
using OfficialType = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType;
using RazorLight;
using Substitution = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Substitution;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.HalfTimeReport;

public sealed class HalfTimeReportGenerator : ReportGeneratorBase
{
    /// <summary>
    /// Identical to the full-time template name; the two reports differ only in the model passed to
    /// the template.
    /// </summary>
    private const string HalfTimeTemplateName = "Reports.MainReportTemplate.cshtml";

    public HalfTimeReportGenerator(ReportDataAggregator reportDataAggregator, GameSetupAggregator gameSetupAggregator, BoxStatsCalculator boxStatsCalculator, PlayByPlayCalculator playByPlayCalculator, ScoreCalculator scoreCalculator, PhaseAggregator phaseAggregator, IRazorLightEngine engine) : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
    }

    /// <summary>
    /// Defaults to zero when not set; the value is passed to GetHalfTimeBoxStats.
    /// </summary>
    public TimeSpan CurrentGameTime { get; init; }

    public OfficialType[] AvailableOfficials { get; init; } = Array.Empty<OfficialType>();

    protected override ReportModelBase CreateModel()
    {
        // The half-time variants of the box-stats and play-by-play calls supply the first-half
        // data.
        var boxStats = BoxStatsCalculator.GetHalfTimeBoxStats(FixtureId, CurrentGameTime);
        var playByPlay = PlayByPlayCalculator.GetHalfTimePlayByPlay(FixtureId);
        // Scores for all halves are fetched here and narrowed only when ScoringByHalves is set.
        var halfTimeScores = ScoreCalculator.GetHalvesScores(FixtureId);
        // Substitutions come from the half-time play-by-play, so substitutions that do not appear
        // there are not applied.
        var substitutions = playByPlay.OfType<Substitution>().ToArray();
        var teamsPlayersWithNameInitialisation = GameSetupAggregator.GetTeamsPlayers(FixtureId);
        var teamsStaffWithNameInitialisation = GameSetupAggregator.GetTeamsStaff(FixtureId);

        // Called before the SubInTime filter and the translations below read the player
        // collections.
        SetSubstitutionsForPlayers(teamsPlayersWithNameInitialisation, substitutions);

        // A substitute is a non-starter with a sub-in time, so an unused bench player or a starter
        // is excluded.
        var substitutePlayers = TeamsValue.Of(teamsPlayersWithNameInitialisation.GetPersons)
                                          .Map(players => players.Where(p => p.SubInTime.HasValue && !p.IsStarter));

        // The standard stats are the half-time variant, combined with the fixture's shared
        // possession calculator.
        var standardStats = boxStats.ToHalfTimeStandardStats(ReportData.PossessionCalculator, FixtureId);

        var model = new HalfTimeModel
                    {
                        PhaseEndTimesProvider = GameSetupAggregator.GetPhaseEndTimesProvider(FixtureId),
                        TeamOneDetails = GetTeamOne().Translate(GetTeamOneFormation(), teamsPlayersWithNameInitialisation.TeamOnePersons),
                        TeamTwoDetails = GetTeamTwo().Translate(GetTeamTwoFormation(), teamsPlayersWithNameInitialisation.TeamTwoPersons),
                        TeamOneBoxStats = boxStats.TeamOneBoxStats.Translate(teamsPlayersWithNameInitialisation.GetTeamOneStarters(), substitutePlayers.TeamOneValue),
                        TeamTwoBoxStats = boxStats.TeamTwoBoxStats.Translate(teamsPlayersWithNameInitialisation.GetTeamTwoStarters(), substitutePlayers.TeamTwoValue),
                        GameEvents = playByPlay.Translate(teamsPlayersWithNameInitialisation, teamsStaffWithNameInitialisation),
                        ScoringByHalves = halfTimeScores.ToHalfTimeScores().Translate(),
                        TeamOneStandardStats = standardStats.TeamOneValue,
                        TeamTwoStandardStats = standardStats.TeamTwoValue,
                        GameInformation = new GameInformation
                                          {
                                              ExtraTimes = ReportData.ExtraTimes.Where(et => et.Phase == Aggregators.Phase.FirstHalf).ToArray(),
                                          },
                        AvailableOfficials = AvailableOfficials,
                    };

        return model;
    }

    protected override string TemplateKey => HalfTimeTemplateName;
}
