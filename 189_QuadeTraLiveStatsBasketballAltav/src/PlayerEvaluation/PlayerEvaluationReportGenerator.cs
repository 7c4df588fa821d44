/*
 * Builds the HTML body of the player evaluation report for the current fixture and time range.
 * GenerateReportBodyHtml gathers game details, shots of active players, the box score,
 * play-by-play and players-on-court stats from the aggregators. It turns each player's on-court
 * intervals into intervals that carry a score margin, passes everything to
 * PlayerEvaluationReportModel, and renders that model through RazorEngine with the template named
 * by TemplateName.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerEvaluation
{
    internal class PlayerEvaluationReportGenerator : ReportGeneratorBase
    {
        /// <summary>
        /// Used both to load the template text and as the RazorEngine cache key, and reported
        /// through TemplatePaths.
        /// </summary>
        private const string TemplateName = "PlayerEvaluation.PlayerEvaluation.cshtml";
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;
        private readonly PlayByPlayReadModelAggregator playByPlayAggregator;
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;

        public PlayerEvaluationReportGenerator(
            GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            BoxScoreReadModelAggregator boxScoreAggregator,
            PlayByPlayReadModelAggregator playByPlayAggregator,
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider) : base(
            gameDetailsAggregator,
            scoreAggregator,
            printManager,
            pdfGeneratorToolProvider)
        {
            this.boxScoreAggregator = boxScoreAggregator;
            this.playByPlayAggregator = playByPlayAggregator;
            this.playersOnCourtAggregator = playersOnCourtAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameDetails = this.GameDetailsAggregator.GetGameDetails(this.FixtureId);
            // Only players flagged IsActive on either roster are passed, so shots by inactive
            // players are not requested.
            var shots = this.ScoreAggregator.GetShots(
                this.FixtureId,
                this.TimeRange,
                gameDetails.Team1.Players.Where(p => p.IsActive).Select(p => p.PlayerId).ToArray(),
                gameDetails.Team2.Players.Where(p => p.IsActive).Select(p => p.PlayerId).ToArray(),
                true,
                true,
                true,
                true);
            
            var boxScore = this.boxScoreAggregator.GetBoxScore(this.FixtureId, this.TimeRange);
            var playByPlay = this.playByPlayAggregator.GetPlayByPlay(this.FixtureId, false, this.TimeRange);
            var playerStats = this.playersOnCourtAggregator.GetPlayersPlayingStats(this.FixtureId, this.TimeRange).PlayerStats;
            // Needs playerStats from the line above, and issues one score-change query per
            // on-court interval.
            var onCourtIntervals = this.GetPlayingIntervalsDetailed(playerStats);

            var model = new PlayerEvaluationReportModel(gameDetails, boxScore, shots, playByPlay, onCourtIntervals);
            model.IsRtl = IsRtlLanguage();
            model.NamesFormat = this.NamesFormat;

            string template = GetReportTemplate(TemplateName);
            // RunCompile compiles the template the first time this key is seen and reuses the
            // cached compilation after that.
            string result = Engine.Razor.RunCompile(template, TemplateName, null, model);
            return result;
        }

        /// <summary>
        /// Converts each team's on-court intervals into PlayerPlayingTime objects whose intervals
        /// carry the score margin from the player's own team's side. The result keeps the same team
        /// keys as the input, and a player with no intervals still appears, with an empty list.
        /// </summary>
        private Dictionary<TeamIdDto, IEnumerable<PlayerPlayingTime>> GetPlayingIntervalsDetailed(Dictionary<TeamIdDto, PlayersOnCourtCalculator.Model.Player[]> intervals)
        {
            var intervalsDetailed = new Dictionary<TeamIdDto, IEnumerable<PlayerPlayingTime>>();
            foreach (var teamId in intervals.Keys)
            {
                var detailedPlayerTimes = new List<PlayerPlayingTime>();
                foreach (var i in intervals[teamId])
                {
                    var playerTime = new PlayerPlayingTime(i.Id, i.TeamId);
                    foreach (var interval in i.OnCourtIntervals)
                    {
                        // Score change between the substitutions that open and close the interval,
                        // given as a total for each team.
                        Score scoreChange = this.ScoreAggregator.GetScoreChange(this.FixtureId, interval.FromSubId, interval.ToSubId);
                        // The margin is turned to the player's own team using the player's TeamId
                        // rather than the dictionary key: a 10 to 6 change gives a Team1 player +4
                        // and a Team2 player -4.
                        int change = i.TeamId == TeamIdDto.Team1 ? scoreChange.Team1Score - scoreChange.Team2Score : scoreChange.Team2Score - scoreChange.Team1Score;
                        var detailedInterval = new PlayerOnCourtIntervalDetailed(interval, change);
                        playerTime.AddInterval(detailedInterval);
                    }

                    detailedPlayerTimes.Add(playerTime);
                }

                intervalsDetailed.Add(teamId, detailedPlayerTimes);
            }

            return intervalsDetailed;
        }

        protected override ReportType ReportType => ReportType.PlayerEvaluation;
        
        public override string[] TemplatePaths => new[] {TemplateName};
    }
}
