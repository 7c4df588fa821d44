/*
 * Builds the HTML body of a rotations report in one of two forms chosen by RotationsReportType: a
 * line-up analysis or a rotations summary. Both forms ask the players-on-court aggregator for each
 * team's rotation intervals, fetch a box score for each interval's substitution range, and turn
 * those into per-team statistics. Line-up analysis merges intervals that share a RotationId into
 * one entry. The summary keeps one entry per interval and also gives it the interval's game time
 * bounds and the latest known game time. The resulting models are rendered through compiled Razor
 * templates, and RotationsReportType must be set before the body is generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    class RotationsReportGenerator : ReportGeneratorBase
    {
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;
        private const string LineUpAnalysisTemplateName = "Rotations.LineUpAnalysisTemplate.cshtml";
        private const string RotationsSummaryTemplateName = "Rotations.RotationsSummaryTemplate.cshtml";

        /// <summary>
        /// Selects the report form; it must be set before GenerateReportBodyHtml runs, since both
        /// the body and ReportType follow it.
        /// </summary>
        public RotationsReportType RotationsReportType { get; set; }

        public RotationsReportGenerator(GameDetailsReadModelAggregator gameDetailsAggregator, ScoreReadModelAggregator scoreAggregator, IPrintManager printManager, IPdfGeneratorToolProvider pdfGeneratorToolProvider, PlayersOnCourtReadModelAggregator playersOnCourtAggregator, BoxScoreReadModelAggregator boxScoreAggregator) : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
            this.playersOnCourtAggregator = playersOnCourtAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameDetails = GameDetailsAggregator.GetGameDetails(FixtureId);
            // Any value other than LineUp or Rotations throws NotSupportedException, so a new
            // report kind needs its own branch here.
            return RotationsReportType == RotationsReportType.LineUp ?
                GenerateLineUpAnalysisHtml(gameDetails) :
                RotationsReportType == RotationsReportType.Rotations ?
                    GenerateRotationsSummaryHtml(gameDetails) :
                    throw new NotSupportedException($"Type {RotationsReportType} is not supported");
        }

        /// <summary>
        /// Statistics are turned into arrays before going into the team models, and the model also
        /// carries the base class's name format and right-to-left flag.
        /// </summary>
        private string GenerateLineUpAnalysisHtml(GameDetailsValue gameDetails)
        {
            var team1Statistics = GetLineUpStatistics(TeamIdDto.Team1);
            var team2Statistics = GetLineUpStatistics(TeamIdDto.Team2);

            var team1 = new TeamModel<LineUpStatistics>(gameDetails.Team1, team1Statistics.ToArray());
            var team2 = new TeamModel<LineUpStatistics>(gameDetails.Team2, team2Statistics.ToArray());

            var model = new LineUpAnalysisReportModel(team1, team2)
            {
                NamesFormat = NamesFormat,
                IsRtl = IsRtlLanguage()
            };

            var template = GetReportTemplate(LineUpAnalysisTemplateName);
            // Compiles the template under its name as the cache key and renders it with the model;
            // passing null as the model type lets RazorEngine take the type from the model itself.
            return Engine.Razor.RunCompile(template, LineUpAnalysisTemplateName, null, model);
        }

        private string GenerateRotationsSummaryHtml(GameDetailsValue gameDetails)
        {
            // The latest known game time is fetched once and passed to every interval of both
            // teams, so all intervals share the same reference point.
            var gameTime = boxScoreAggregator.GetLatestKnownGameTime(FixtureId);

            var team1Statistics = GetRotationStatistics(TeamIdDto.Team1, gameDetails.GameRules, gameTime);
            var team2Statistics = GetRotationStatistics(TeamIdDto.Team2, gameDetails.GameRules, gameTime);

            var team1 = new TeamModel<RotationStatistics>(gameDetails.Team1, team1Statistics.ToArray());
            var team2 = new TeamModel<RotationStatistics>(gameDetails.Team2, team2Statistics.ToArray());

            var model = new RotationsReportModel(team1, team2)
            {
                NamesFormat = NamesFormat, IsRtl = IsRtlLanguage()
            };
            var template = GetReportTemplate(RotationsSummaryTemplateName);
            return Engine.Razor.RunCompile(template, RotationsSummaryTemplateName, null, model);
        }

        /// <summary>
        /// Starts from the same interval-and-box-score list the summary uses, then merges it by
        /// rotation.
        /// </summary>
        private IEnumerable<LineUpStatistics> GetLineUpStatistics(TeamIdDto teamId)
        {
            var rotationsWithBoxScore =  GetRotationsWithBoxScore(teamId);
            return CalculateLineUpStatistics(teamId, rotationsWithBoxScore);
        }

        private IEnumerable<LineUpStatistics> CalculateLineUpStatistics(TeamIdDto teamId, IEnumerable<RotationWithBoxScore> rotations)
        {
            var result = new List<LineUpStatistics>();

            // Grouping by RotationId makes a line-up that came on court several times produce one
            // entry whose stats add up over each stint; for example, three intervals with
            // RotationId 5 yield one LineUpStatistics after three AddStats calls.
            foreach (var rotationsWithBoxScore in rotations.GroupBy(r => r.RotationId))
            {
                var rotationsList = rotationsWithBoxScore.ToList();
                // The player set comes from the first interval in the group, which relies on every
                // interval of one RotationId having the same players.
                var rotation = new LineUpStatistics
                {
                    PlayerIds = rotationsList.First().PlayerIds
                };
                foreach (var item in rotationsList)
                {
                    // The team's own box score entry is passed first and the opponent's second.
                    rotation.AddStats(item.BoxScore.GetTeamEntry(teamId), item.BoxScore.GetTeamEntry(teamId.Opponent()));
                }
                result.Add(rotation);
            }

            return result;
        }

        /// <summary>
        /// Unlike line-up analysis, this keeps one entry per interval, each built with the game
        /// rules and the latest known period.
        /// </summary>
        private IEnumerable<RotationStatistics> GetRotationStatistics(TeamIdDto teamId, GameRulesInfoDto gameRules, GameTime latestGameTime)
        {
            var rotations = GetRotationsWithBoxScore(teamId);

            var result = new List<RotationStatistics>();

            foreach (var item in rotations)
            {
                var rotation = new RotationStatistics(gameRules, latestGameTime.PeriodTime.Period)
                {
                    PlayerIds = item.PlayerIds
                };
                rotation.AddStats(item.BoxScore.GetTeamEntry(teamId), item.BoxScore.GetTeamEntry(teamId.Opponent()));

                // Hands over the interval's From and To bounds together with the latest known game
                // time.
                rotation.SetGameTime(item.From, item.To, latestGameTime);

                result.Add(rotation);
            }

            return result;
        }

        /// <summary>
        /// Pairs each rotation interval with a box score fetched for the range from its FromSubId
        /// to its ToSubId; this makes one aggregator call per interval, so the cost grows with the
        /// number of intervals.
        /// </summary>
        private IEnumerable<RotationWithBoxScore> GetRotationsWithBoxScore(TeamIdDto teamId)
        {
            var rotationIntervals = playersOnCourtAggregator.GetRotations(FixtureId, teamId);

            var result = new List<RotationWithBoxScore>();
            
            foreach (var interval in rotationIntervals)
            {
                var boxScore = boxScoreAggregator.GetBoxScore(FixtureId, interval.FromSubId, interval.ToSubId);
                var rotation = new RotationWithBoxScore(interval, boxScore);
                result.Add(rotation);
            }

            return result;
        }

        /// <summary>
        /// Anything other than LineUp maps to RotationsSummary here, so this property does not
        /// throw for a value that makes body generation throw.
        /// </summary>
        protected override ReportType ReportType => RotationsReportType == RotationsReportType.LineUp ?
                ReportType.LineUpAnalysis :
                ReportType.RotationsSummary;

        /// <summary>
        /// Lists both template names whichever form is selected, and builds a new array on each
        /// read.
        /// </summary>
        public override string[] TemplatePaths
        {
            get
            {
                return new string[]
                {
                    LineUpAnalysisTemplateName,
                    RotationsSummaryTemplateName
                };
            }
        }
    }
}
