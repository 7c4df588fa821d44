/*
 * Renders the HTML body of a shot report for one fixture. GenerateReportBodyHtml reads the game
 * setup from the game aggregator and fetches shots from the score service, filtered by time range,
 * selected players, made or missed and two or three pointers. It then builds the model that
 * matches the requested report type and renders it through the RazorLight engine with the given
 * template. The fixture id, the right-to-left flag and the services are fixed at construction, so
 * one instance serves one fixture and one language.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ShotReports;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Core;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

public class ShotReportGeneratorHelper
{
    /// <summary>
    /// Fixture whose game setup and shots every call reads.
    /// </summary>
    private readonly string _fixtureId;
    private readonly IGameAggregator _gameDetailsAggregator;
    private readonly ScoreService _scoreAggregator;
    private readonly IRazorLightEngine _razorLightEngine;
    private readonly bool _isRtlLanguage;

    public ShotReportGeneratorHelper(
        string fixtureId,
        IGameAggregator gameDetailsAggregator,
        ScoreService scoreAggregator,
        IRazorLightEngine razorLightEngine,
        bool isRtlLanguage)
    {
        _fixtureId = fixtureId;
        _gameDetailsAggregator = gameDetailsAggregator;
        _scoreAggregator = scoreAggregator;
        _razorLightEngine = razorLightEngine;
        _isRtlLanguage = isRtlLanguage;
    }

    /// <summary>
    /// The four show flags both filter the fetched shots and are copied into the model. courtType
    /// picks the court image, and the box score entries are used only by the Altavan chart.
    /// </summary>
    public string GenerateReportBodyHtml(
        ShotReportType shotReportType,
        string templateName,
        MatchTimeRange timeRange,
        long[] team1PlayerIds,
        long[] team2PlayerIds,
        bool show2Pointers,
        bool show3Pointers,
        bool showMade,
        bool showMissed,
        CourtTypeDto courtType,
        TeamEntry team1BoxScore,
        TeamEntry team2BoxScore)
    {
        var gameValue = _gameDetailsAggregator.GetAggregatedValue(_fixtureId);
        var licenseOptions = gameValue.GameSetup.LicenseOptions;
        
        // A team counts as fully selected when its number of active players equals the number of
        // ids passed, for example 12 active players and 12 ids. Only the counts are compared, and
        // both flags go to GetShots together with the filters.
        var areAllTeamOnePlayersSelected = gameValue.GameSetup.TeamOne.Players.Count(p => p.IsActive) == team1PlayerIds.Length;
        var areAllTeamTwoPlayersSelected = gameValue.GameSetup.TeamTwo.Players.Count(p => p.IsActive) == team2PlayerIds.Length;
        
        var shots= _scoreAggregator.GetShots(_fixtureId, timeRange, team1PlayerIds, team2PlayerIds, showMade,
            showMissed, show2Pointers, show3Pointers, areAllTeamOnePlayersSelected, areAllTeamTwoPlayersSelected);
        
        // ShotChart and AltavanShotChart set HomeTeamId: Team1 is home when TeamOne's advantage is
        // Home or Unknown, and Team2 is home otherwise.
        if (shotReportType == ShotReportType.ShotChart)
        {
            var model = new ShotReportModel<ShotChartTeamModel>(
                gameValue.GameSetup.TeamOne.Details, 
                gameValue.GameSetup.TeamTwo.Details, 
                gameValue.GameSetup.TeamOne.Players, 
                gameValue.GameSetup.TeamTwo.Players, 
                shots, 
                team1PlayerIds, 
                team2PlayerIds, 
                show2Pointers, 
                show3Pointers, 
                showMade, 
                showMissed, 
                licenseOptions.NameDisplayInternationalFormat, 
                courtType)
            {
                IsRtl = _isRtlLanguage, 
                HomeTeamId = gameValue.GameSetup.TeamOne.Details.TeamAdvantage.In(
                                TeamAdvantageDto.Home, TeamAdvantageDto.Unknown) ?
                                    TeamIdDto.Team1 : TeamIdDto.Team2
            };
            // Blocks on the asynchronous render and returns the HTML string; a failed render
            // surfaces from Result as an AggregateException.
            return _razorLightEngine.CompileRenderAsync(templateName, model).Result;
        }
        
        // Takes the same inputs as the shot chart plus both teams' box score entries, which only
        // this model uses.
        if (shotReportType == ShotReportType.AltavanShotChart)
        {
            var altavanModel = new AltavanShotReportModel<ShotChartTeamModel>(
                gameValue.GameSetup.TeamOne.Details, 
                gameValue.GameSetup.TeamTwo.Details, 
                gameValue.GameSetup.TeamOne.Players, 
                gameValue.GameSetup.TeamTwo.Players, 
                shots, 
                team1PlayerIds, 
                team2PlayerIds, 
                show2Pointers, 
                show3Pointers, 
                showMade, 
                showMissed, 
                licenseOptions.NameDisplayInternationalFormat, 
                courtType, 
                team1BoxScore, 
                team2BoxScore)
            {
                IsRtl = _isRtlLanguage,
                HomeTeamId = gameValue.GameSetup.TeamOne.Details.TeamAdvantage.In(
                    TeamAdvantageDto.Home, TeamAdvantageDto.Unknown)
                    ? TeamIdDto.Team1
                    : TeamIdDto.Team2
            };
            return _razorLightEngine.CompileRenderAsync(templateName, altavanModel).Result;
        }
        
        // The shot areas model sets no HomeTeamId, so that property keeps its default value.
        if (shotReportType == ShotReportType.ShotAreas)
        {
            var model = new ShotReportModel<ShotAreaTeamModel>(
                gameValue.GameSetup.TeamOne.Details,
                gameValue.GameSetup.TeamTwo.Details,
                gameValue.GameSetup.TeamOne.Players, 
                gameValue.GameSetup.TeamTwo.Players,
                shots,
                team1PlayerIds,
                team2PlayerIds,
                show2Pointers,
                show3Pointers,
                showMade,
                showMissed,
                licenseOptions.NameDisplayInternationalFormat, 
                courtType)
            { 
                IsRtl = _isRtlLanguage
            };
            return _razorLightEngine.CompileRenderAsync(templateName, model).Result;
        }
        
        // Any report type not matched above ends here with an exception.
        throw new NotSupportedException($"Shot report type {shotReportType} is not supported");
    }
}
