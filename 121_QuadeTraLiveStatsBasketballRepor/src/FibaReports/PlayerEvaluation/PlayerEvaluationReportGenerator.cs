/*
 * Builds the HTML body of the player evaluation report. It loads the game, the shots for both
 * teams' active players, box scores, the full play-by-play and on-court stats. The on-court
 * intervals are turned into per-player score deltas through ScoreService. Everything is then
 * passed to PlayerEvaluationReportModel and rendered with one Razor template.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;

internal class PlayerEvaluationReportGenerator: FibaReportGeneratorBase
{
    private readonly BoxScoreService _boxScoreAggregator;
    private readonly PlayByPlayService _playByPlayAggregator;
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
    private const string TemplateName = "FibaReports.PlayerEvaluation.PlayerEvaluation.cshtml";
    protected override ReportType ReportType => ReportType.PlayerEvaluation;

    /// <summary>
    /// Each read returns a new one-element array holding the single template this report renders.
    /// </summary>
    public override string[] TemplatePaths => new[]
    {
        TemplateName,
    };

    public PlayerEvaluationReportGenerator(
        IGameAggregator gameAggregator, 
        ScoreService scoreService, 
        BoxScoreService boxScoreAggregator, 
        PlayByPlayService playByPlayAggregator,
        PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator, 
        IRazorLightEngine razorLightEngine) : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
    {
        _boxScoreAggregator = boxScoreAggregator;
        _playByPlayAggregator = playByPlayAggregator;
        _playersOnCourtAggregator = playersOnCourtAggregator;
    }

    protected override string GenerateReportBodyHtml()
    {
        var gameValue = GameAggregator.GetAggregatedValue(Context.FixtureId);

        // Only players flagged IsActive are passed to GetShots, listed by their LiveStats ids and
        // split per team. The boolean flags are handed to GetShots exactly as written.
        var shotsIncludingFouls = ScoreService.GetShots(
            Context.FixtureId,
            Context.TimeRange,
            gameValue.GameSetup.TeamOne.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray(),
            gameValue.GameSetup.TeamTwo.Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray(),
            true,
            true,
            true,
            true,
            false,
            false
            );

        var boxScores = _boxScoreAggregator.GetBoxScore(Context.FixtureId, Context.TimeRange);
        
        var playByPlay = _playByPlayAggregator.GetPlayByPlay(
            Context.FixtureId,
            PlayByPlayFilterModel.Full(),
            Context.TimeRange,
            true
        );

        // PlayerStats is keyed by team, and each value is that team's players with their on-court
        // intervals.
        var playersPlayingStats = _playersOnCourtAggregator.GetPlayersPlayingStats(Context.FixtureId, Context.TimeRange).PlayerStats;
        var playerPlayingIntervals = GetPlayingIntervalsDetailed(playersPlayingStats);

        var reportModel = new PlayerEvaluationReportModel(
            gameValue.GameSetup.GameRules, 
            gameValue.GameSetup.TeamOne.Details,
            gameValue.GameSetup.TeamTwo.Details,
            gameValue.GameSetup.TeamOne.Players, 
            gameValue.GameSetup.TeamTwo.Players, 
            boxScores,
            shotsIncludingFouls,  
            playByPlay!, 
            playerPlayingIntervals)
        {
            IsRtl = IsRtlLanguage(), 
            NamesFormat = Context.NamesFormat
        };

        // GetAwaiter().GetResult() blocks until the async render finishes, and any render
        // exception is rethrown as is rather than wrapped.
        var html = RazorLightEngine.CompileRenderAsync(TemplateName, reportModel).GetAwaiter().GetResult();
        return html;
    }

    /// <summary>
    /// Copies the team-keyed structure and adds a score delta to each on-court interval. A delta is
    /// the player's team score change minus the opponent's over that interval. Every interval
    /// triggers its own ScoreService.GetScoreChange call.
    /// </summary>
    private Dictionary<DataContracts.TeamIdDto, IEnumerable<PlayerPlayingTime>> GetPlayingIntervalsDetailed(Dictionary<DataContracts.TeamIdDto, PlayersOnCourtCalculator.Model.Player[]> intervals)
    {
        var teamPlayerPlayingTimes = new Dictionary<DataContracts.TeamIdDto, IEnumerable<PlayerPlayingTime>>();
        foreach (var teamId in intervals.Keys)
        {
            var playingTimes = new List<PlayerPlayingTime>();
            foreach (var player in intervals[teamId])
            {
                var detailedTime = new PlayerPlayingTime(player.Id, player.TeamId);
                foreach (var interval in player.OnCourtIntervals)
                {
                    var scoreChange = ScoreService.GetScoreChange(Context.FixtureId, interval.FromSubId, interval.ToSubId);
                    // Any team other than Team1 takes the Team2 branch. For example, if the change
                    // is Team1Score 10 and Team2Score 6, a Team1 player gets +4 and a Team2 player
                    // gets -4.
                    var scoreChangeDelta = player.TeamId == TeamIdDto.Team1
                        ? scoreChange.Team1Score - scoreChange.Team2Score
                        : scoreChange.Team2Score - scoreChange.Team1Score;
                    var detailedPlayingInterval = new PlayerOnCourtIntervalDetailed(interval, scoreChangeDelta);
                    detailedTime.AddInterval(detailedPlayingInterval);
                }
                
                playingTimes.Add(detailedTime);
            }
            // The keys come straight from intervals.Keys, so Dictionary.Add never sees a duplicate
            // here.
            teamPlayerPlayingTimes.Add(teamId, playingTimes);
        }

        return teamPlayerPlayingTimes;
    }
}
