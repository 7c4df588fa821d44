/*
 * Builds the full-time report model for one fixture by overriding CreateModel and TemplateKey from
 * ReportGeneratorBase. CreateModel first gathers raw data: box stats up to CurrentGameTime, the
 * full play-by-play, the half scores, and players and staff from game setup. It then applies the
 * play-by-play substitutions to the players before deriving substitutes and translating anything
 * that uses player data. Each section is converted to report models through the Translate
 * extensions. Unlike the half-time generator, it takes unfiltered extra times, full-match stats
 * and the penalty shootout.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Shared;
using OfficialType = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType;
using RazorLight;
using Substitution = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Substitution;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.FullTimeReport;

public sealed class FullTimeReportGenerator : ReportGeneratorBase
{
    /// <summary>
    /// The same template name as the half-time generator, so both reports render through one
    /// template.
    /// </summary>
    private const string FullTimeTemplateName = "Reports.MainReportTemplate.cshtml";

    public FullTimeReportGenerator(ReportDataAggregator reportDataAggregator, GameSetupAggregator gameSetupAggregator, BoxStatsCalculator boxStatsCalculator, PlayByPlayCalculator playByPlayCalculator, ScoreCalculator scoreCalculator, PhaseAggregator phaseAggregator, IRazorLightEngine engine) : base(reportDataAggregator, gameSetupAggregator, boxStatsCalculator, playByPlayCalculator, scoreCalculator, phaseAggregator, engine)
    {
    }

    /// <summary>
    /// Defaults to zero when the caller does not set it; the value is passed straight to
    /// GetBoxStats.
    /// </summary>
    public TimeSpan CurrentGameTime { get; init; }

    /// <summary>
    /// Defaults to an empty array and is copied onto the model unchanged.
    /// </summary>
    public OfficialType[] AvailableOfficials { get; init; } = Array.Empty<OfficialType>();

    protected override ReportModelBase CreateModel()
    {
        var boxStats = BoxStatsCalculator.GetBoxStats(FixtureId, CurrentGameTime);
        var playByPlay = PlayByPlayCalculator.GetPlayByPlay(FixtureId);
        var halvesScores = ScoreCalculator.GetHalvesScores(FixtureId);
        // Substitutions are taken from the play-by-play by type, so any later action lists are
        // ignored here.
        var substitutions = playByPlay.OfType<Substitution>().ToArray();
        var teamsPlayersWithNameInitialisation = GameSetupAggregator.GetTeamsPlayers(FixtureId);
        var teamsStaffWithNameInitialisation = GameSetupAggregator.GetTeamsStaff(FixtureId);

        // Called before the SubInTime filter and the translations below read the player
        // collections.
        SetSubstitutionsForPlayers(teamsPlayersWithNameInitialisation, substitutions);

        // A substitute is a non-starter with a sub-in time, worked out per team. A player on the
        // bench with no SubInTime is excluded, and so is a starter.
        var substitutePlayers = TeamsValue.Of(teamsPlayersWithNameInitialisation.GetPersons)
                                          .Map(players => players.Where(p => p.SubInTime.HasValue && !p.IsStarter));

        // Standard stats combine the box stats with the fixture's shared possession calculator.
        var standardStats = boxStats.ToFullTimeStandardStats(ReportData.PossessionCalculator, FixtureId);

        var model = new FullTimeModel
                    {
                        PhaseEndTimesProvider = GameSetupAggregator.GetPhaseEndTimesProvider(FixtureId),
                        TeamOneDetails = GetTeamOne().Translate(GetTeamOneFormation(), teamsPlayersWithNameInitialisation.TeamOnePersons),
                        TeamTwoDetails = GetTeamTwo().Translate(GetTeamTwoFormation(), teamsPlayersWithNameInitialisation.TeamTwoPersons),
                        TeamOneBoxStats = boxStats.TeamOneBoxStats.Translate(teamsPlayersWithNameInitialisation.GetTeamOneStarters(), substitutePlayers.TeamOneValue),
                        TeamTwoBoxStats = boxStats.TeamTwoBoxStats.Translate(teamsPlayersWithNameInitialisation.GetTeamTwoStarters(), substitutePlayers.TeamTwoValue),
                        GameEvents = playByPlay.Translate(teamsPlayersWithNameInitialisation, teamsStaffWithNameInitialisation),
                        ScoringByHalves = halvesScores.Translate(),
                        GameInformation = new GameInformation
                                          {
                                              ExtraTimes = ReportData.ExtraTimes,
                                          },
                        TeamOneStandardStats = standardStats.TeamOneValue,
                        TeamTwoStandardStats = standardStats.TeamTwoValue,
                        PenaltyShootoutScoring = ScoreCalculator.GetPenaltyShootout(FixtureId).Translate(teamsPlayersWithNameInitialisation),
                        AvailableOfficials = AvailableOfficials,
                    };

        return model;
    }

    protected override string TemplateKey => FullTimeTemplateName;
}
