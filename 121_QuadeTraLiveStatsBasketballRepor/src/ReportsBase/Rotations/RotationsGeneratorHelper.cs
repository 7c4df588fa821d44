/*
 * Builds the HTML body of the rotations reports for one fixture. It reads the aggregated game to
 * decide the home and away teams, and picks the lineup-analysis or rotations-summary path and the
 * FIBA or ALTAVAN template. For each team it fetches rotation intervals from the players-on-court
 * aggregator and a box score per interval. It turns these into statistics objects, wraps both
 * teams in a report model carrying the name format and direction flag, and renders it through the
 * Razor engine. The lineup path merges stints of the same lineup; the summary path keeps one row
 * per stint.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.Models;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class RotationsGeneratorHelper
{
    private readonly string _fixtureId;
    private readonly ScoreService _scoreService;
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
    private readonly BoxScoreService _boxScoreAggregator;
    private readonly IGameAggregator _gameAggregator;
    private readonly IRazorLightEngine _razorLightEngine;
    private readonly NamesFormat _namesFormat;
    private readonly bool _isRtlLanguage;

    private const string LineUpAnalysisTemplateName = "ReportsBase.Rotations.LineUpAnalysisTemplate.cshtml";
    private const string RotationsSummaryTemplateName = "ReportsBase.Rotations.RotationsSummaryTemplate.cshtml";

    private const string AltavanLineUpAnalysisTemplateName = "AltavanReports.Rotations.LineUpAnalysisTemplate.cshtml";
    private const string AltavanRotationsSummaryTemplateName = "AltavanReports.Rotations.RotationsSummaryTemplate.cshtml";

    /// <summary>
    /// Each access returns a new array of the template names that the FIBA and ALTAVAN paths can
    /// render.
    /// </summary>
    public static string[] GetFibaTemplatePaths => [LineUpAnalysisTemplateName, RotationsSummaryTemplateName];
    public static string[] GetAltavanTemplatePaths => [AltavanLineUpAnalysisTemplateName, AltavanRotationsSummaryTemplateName];

    public RotationsGeneratorHelper(
        string fixtureId,
        ScoreService scoreService,
        PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
        BoxScoreService boxScoreAggregator,
        IGameAggregator gameAggregator,
        IRazorLightEngine razorLightEngine,
        NamesFormat namesFormat,
        bool isRtlLanguage)
    {
        _fixtureId = fixtureId;
        _scoreService = scoreService;
        _playersOnCourtAggregator = playersOnCourtAggregator;
        _boxScoreAggregator = boxScoreAggregator;
        _gameAggregator = gameAggregator;
        _razorLightEngine = razorLightEngine;
        _namesFormat = namesFormat;
        _isRtlLanguage = isRtlLanguage;
    }

    private string GenerateReportBodyHtml(RotationsReportType rotationsReportType, bool useFibaTemplates = true)
    {
        var game = _gameAggregator.GetAggregatedValue(_fixtureId);

        // Team one is home only when its details say home advantage. Otherwise, including when the
        // details are missing, team two is treated as home.
        var homeTeamId = game.GameSetup.TeamOne.Details?.TeamAdvantage == TeamAdvantageDto.Home ? TeamIdDto.Team1 : TeamIdDto.Team2;
        var awayTeamId = homeTeamId.Opponent();
        var homeTeam = homeTeamId == TeamIdDto.Team1 ? game.GameSetup.TeamOne : game.GameSetup.TeamTwo;
        var awayTeam = homeTeamId == TeamIdDto.Team1 ? game.GameSetup.TeamTwo : game.GameSetup.TeamOne;

        // Each report type picks between a FIBA and an ALTAVAN template. Any other enum value falls
        // through to the exception below.
        if (rotationsReportType == RotationsReportType.LineUp)
        {
            // Called with the home team first, so team1 in the resulting model holds the home
            // side.
            var templateName = useFibaTemplates ? LineUpAnalysisTemplateName : AltavanLineUpAnalysisTemplateName;
            return GenerateLineUpAnalysisHtml(homeTeamId, homeTeam, awayTeamId, awayTeam, templateName);
        }
        if (rotationsReportType == RotationsReportType.Rotations)
        {
            var templateName = useFibaTemplates ? RotationsSummaryTemplateName : AltavanRotationsSummaryTemplateName;
            return GenerateRotationsSummaryHtml(homeTeamId, homeTeam, awayTeamId, awayTeam, game.GameSetup.GameRules, templateName);
        }

        throw new NotSupportedException($"Type {rotationsReportType} is not supported");
    }

    public string GenerateFibaReportBodyHtml(RotationsReportType rotationsReportType)
    {
        return GenerateReportBodyHtml(rotationsReportType);
    }

    /// <summary>
    /// Renders the requested rotations report with the ALTAVAN templates.
    /// </summary>
    public string GenerateAltavanReportBodyHtml(RotationsReportType rotationsReportType)
    {
        // Shares the whole pipeline with the FIBA path and differs only in the template names
        // chosen.
        return GenerateReportBodyHtml(rotationsReportType, useFibaTemplates: false);
    }


    private string GenerateLineUpAnalysisHtml(TeamIdDto awayTeamId, TeamModel awayTeam, TeamIdDto homeTeamId, TeamModel homeTeam, string templateName)
    {
        var lineUpAnalysisReportModel = GetLineUpAnalysisReportModel(awayTeamId, awayTeam, homeTeamId, homeTeam);
        // Blocks until rendering finishes. A rendering failure surfaces from Result wrapped in an
        // AggregateException.
        return _razorLightEngine.CompileRenderAsync(templateName, lineUpAnalysisReportModel).Result;
    }

    private LineUpAnalysisReportModel GetLineUpAnalysisReportModel(TeamIdDto awayTeamId, TeamModel awayTeam, TeamIdDto homeTeamId, TeamModel homeTeam)
    {
        var awayTeamLineUpAnalysis = GetLineUpStatistics(awayTeamId);
        var homeTeamLineUpAnalysis = GetLineUpStatistics(homeTeamId);

        var team1 = new TeamModel<LineUpStatistics>(awayTeam.Details, awayTeam.Players, awayTeamLineUpAnalysis.ToArray());
        var team2 = new TeamModel<LineUpStatistics>(homeTeam.Details, homeTeam.Players, homeTeamLineUpAnalysis.ToArray());

        return new LineUpAnalysisReportModel(team1, team2)
        {
            NamesFormat = _namesFormat,
            IsRtl = _isRtlLanguage
        };
    }

    private string GenerateRotationsSummaryHtml(TeamIdDto awayTeamId, TeamModel awayTeam, TeamIdDto homeTeamId, TeamModel homeTeam, GameRulesInfoDto gameRules, string templateName)
    {
        var rotationsSummaryReportModel = GetRotationsReportModel(awayTeamId, awayTeam, homeTeamId, homeTeam, gameRules);
        return _razorLightEngine.CompileRenderAsync(templateName, rotationsSummaryReportModel).Result;
    }

    private RotationsReportModel GetRotationsReportModel(TeamIdDto awayTeamId, TeamModel awayTeam, TeamIdDto homeTeamId, TeamModel homeTeam, GameRulesInfoDto gameRules)
    {
        // The latest known game time is read once and shared by both teams. This way both teams
        // use the same end period and the same rule for closing open rotations.
        var latestGameTime = _scoreService.GetLatestKnownGameTime(_fixtureId);

        var awayTeamLineUpAnalysis = GetRotationStatistics(awayTeamId, gameRules, latestGameTime);
        var homeTeamLineUpAnalysis = GetRotationStatistics(homeTeamId, gameRules, latestGameTime);

        var team1 = new TeamModel<RotationStatistics>(awayTeam.Details, awayTeam.Players, awayTeamLineUpAnalysis.ToArray());
        var team2 = new TeamModel<RotationStatistics>(homeTeam.Details, homeTeam.Players, homeTeamLineUpAnalysis.ToArray());

        return new RotationsReportModel(team1, team2)
        {
            NamesFormat = _namesFormat,
            IsRtl = _isRtlLanguage
        };
    }
    private IEnumerable<LineUpStatistics> GetLineUpStatistics(TeamIdDto teamId)
    {
        // Stints with the same RotationId, meaning the same five players, are merged into one
        // statistics object. Groups keep the order in which each lineup first appears.
        var rotationGroups = GetRotationsWithBoxScore(teamId).GroupBy(r => r.RotationId);

        var lineUpAnalyses = new List<LineUpStatistics>();
        foreach (var rotationGroup in rotationGroups)
        {
            var teamGroup = rotationGroup.ToList();
            // All stints in a group share the same player set, so the first one supplies the ids.
            var lineUpAnalysisReportModel = new LineUpStatistics { PlayerIds = teamGroup.First().PlayerIds };
            foreach (var rotationWithBoxScore in teamGroup)
            {
                // Each stint's team and opponent entries are added to the shared totals. For
                // example, two stints scoring 6–4 and 5–7 give a combined 11–11.
                lineUpAnalysisReportModel.AddStats(rotationWithBoxScore.BoxScore.GetTeamEntry(teamId), rotationWithBoxScore.BoxScore.GetTeamEntry(teamId.Opponent()));
            }

            lineUpAnalyses.Add(lineUpAnalysisReportModel);
        }

        return lineUpAnalyses;
    }

    private IEnumerable<RotationStatistics> GetRotationStatistics(TeamIdDto teamId, GameRulesInfoDto gameRules, GameTime latestGameTime)
    {
        var rotations = GetRotationsWithBoxScore(teamId);
        var lineUpAnalyses = new List<RotationStatistics>();
        foreach (var rotation in rotations)
        {
            // One statistics object per interval, with no merging. AddStats runs once before
            // SetGameTime stores the interval bounds.
            var lineUpAnalysis = new RotationStatistics(gameRules, latestGameTime.PeriodTime.Period) { PlayerIds = rotation.PlayerIds };
            lineUpAnalysis.AddStats(rotation.BoxScore.GetTeamEntry(teamId), rotation.BoxScore.GetTeamEntry(teamId.Opponent()));
            lineUpAnalysis.SetGameTime(rotation.From, rotation.To, latestGameTime);
            lineUpAnalyses.Add(lineUpAnalysis);
        }

        return lineUpAnalyses;
    }

    private IEnumerable<RotationWithBoxScore> GetRotationsWithBoxScore(TeamIdDto teamId)
    {
        var rotationIntervals = _playersOnCourtAggregator.GetRotations(_fixtureId, teamId);
        var rotations = new List<RotationWithBoxScore>();
        foreach (var rotationInterval in rotationIntervals)
        {
            // The box score covers only the events between the interval's start and end
            // substitutions, so each rotation's figures are limited to its own stint.
            var boxScore = _boxScoreAggregator.GetBoxScore(_fixtureId, rotationInterval.FromSubId, rotationInterval.ToSubId);
            var rotation = new RotationWithBoxScore(rotationInterval, boxScore);

            rotations.Add(rotation);
        }

        return rotations;
    }
}
