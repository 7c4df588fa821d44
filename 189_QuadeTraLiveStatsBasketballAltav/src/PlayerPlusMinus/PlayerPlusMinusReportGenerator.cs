/*
 * Builds the HTML body of the player plus-minus report. GenerateReportBodyHtml settles the time
 * range, reads players-on-court stats and the full-game box score, and calls ConvertTeam once per
 * team. ConvertTeam sums team box scores over each player's on-court intervals and counts the rest
 * of the full-game totals as off court. The resulting PlusMinusModel is rendered through
 * RazorEngine with the template named by PlayerPlusMinusTemplateName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using RazorEngine;
using RazorEngine.Templating;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    internal class PlayerPlusMinusReportGenerator : ReportGeneratorBase
    {
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;

        private const string PlayerPlusMinusTemplateName = "PlayerPlusMinus.PlayerPlusMinusTemplate.cshtml";

        public override string[] TemplatePaths => new[] { PlayerPlusMinusTemplateName };

        protected override ReportType ReportType => ReportType.PlayerPlusMinus;

        public PlayerPlusMinusReportGenerator(
            GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            BoxScoreReadModelAggregator boxScoreAggregator,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider)
            : base(gameDetailsAggregator, scoreAggregator, printManager, pdfGeneratorToolProvider)
        {
            this.playersOnCourtAggregator = playersOnCourtAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
        }

        protected override string GenerateReportBodyHtml()
        {
            var gameDetails = this.GameDetailsAggregator.GetGameDetails(this.FixtureId);

            // When no range is given, the field is replaced by one running from a start point in
            // period 1 to the latest known game time, and that value stays on this instance for
            // any later use.
            if (this.TimeRange == null)
            {
                this.TimeRange = new Aggregators.Common.MatchTimeRange();
                this.TimeRange.From = new Aggregators.Common.PeriodTime(1, false, gameDetails.GameRules.PeriodLength);
                this.TimeRange.To = this.boxScoreAggregator.GetLatestKnownGameTime(this.FixtureId).PeriodTime;
            }

            // The duration comes from the range end only, so it is the match time elapsed up to
            // To, which is later used for time off court.
            var matchDuration = this.TimeRange.To.CalculateMatchTime(gameDetails.GameRules);
            var poc = this.playersOnCourtAggregator.GetPlayersPlayingStats(this.FixtureId, this.TimeRange).PlayerStats;
            // This is the whole-game box score with no range, so off-court figures are full-game
            // totals minus on-court sums even when TimeRange is narrower.
            var fullBoxScore = this.boxScoreAggregator.GetBoxScore(this.FixtureId);

            var plusMinusModel = new PlusMinusModel()
            {
                IsRtl = this.IsRtlLanguage(),
                NamesFormat = this.NamesFormat
            };
            // poc is indexed directly by team id, so both teams must be present in the stats.
            plusMinusModel.Team1 = this.ConvertTeam(TeamIdDto.Team1, gameDetails.Team1, matchDuration, poc[TeamIdDto.Team1], fullBoxScore);
            plusMinusModel.Team2 = this.ConvertTeam(TeamIdDto.Team2, gameDetails.Team2, matchDuration, poc[TeamIdDto.Team2], fullBoxScore);

            var template = GetReportTemplate(PlayerPlusMinusTemplateName);
            var result = Engine.Razor.RunCompile(template, PlayerPlusMinusTemplateName, null, plusMinusModel);
            return result;
        }

        /// <summary>
        /// Produces a team's plus-minus rows. Only active players who have stats and positive
        /// playing time get a row, and the rows come back sorted by shirt number.
        /// </summary>
        private TeamModel ConvertTeam(TeamIdDto teamId, GameDetailsAggregation.Team team, TimeSpan matchDuration, PlayersOnCourtCalculator.Model.Player[] onCourtStats, Altavel.BoxScore.Model.BoxScore fullBoxScore)
        {
            var teamModel = new TeamModel(team.Details.Name);
            var players = new List<PlayerModel>();

            foreach (var registeredPlayer in team.Players)
            {
                if (!registeredPlayer.IsActive)
                {
                    continue;
                }

                var playerStats = onCourtStats.FirstOrDefault(s => s.Id == registeredPlayer.PlayerId);
                var playingTime = playerStats?.CalculatePlayingTime();
                // A player missing from onCourtStats has a null playing time, which is read here
                // as zero, so that player is skipped along with anyone at zero.
                if (playingTime.GetValueOrDefault() <= TimeSpan.Zero)
                {
                    continue;
                }

                var player = new PlayerModel(registeredPlayer);
                var ownTeamEntry = fullBoxScore.GetTeamEntry(teamId);
                var opponentTeamEntry = fullBoxScore.GetTeamEntry(teamId.Opponent());
                foreach (var onCourtInterval in playerStats.OnCourtIntervals)
                {
                    // One box-score query per interval, bounded by the substitutions that open and
                    // close it.
                    var intervalBoxScore = this.boxScoreAggregator.GetBoxScore(this.FixtureId, onCourtInterval.FromSubId, onCourtInterval.ToSubId);
                    var intervalOwnTeamEntry = intervalBoxScore.GetTeamEntry(teamId);
                    var intervalOpponentTeamEntry = intervalBoxScore.GetTeamEntry(teamId.Opponent());
                    player.ScoreChangeWhileOnCourt.OwnTeam += intervalOwnTeamEntry.Points;
                    player.ScoreChangeWhileOnCourt.OpponentTeam += intervalOpponentTeamEntry.Points;
                    player.Assists.WhileOnCourt += intervalOwnTeamEntry.AssistsCount;
                    player.Rebounds.WhileOnCourt += intervalOwnTeamEntry.TotalReboundsCount;
                    player.Steals.WhileOnCourt += intervalOwnTeamEntry.StealsCount;
                    player.Turnovers.WhileOnCourt += intervalOwnTeamEntry.TotalTurnoversCount;
                }

                // playingTime cannot be null here, because a null value was read as zero and
                // skipped above.
                player.TimeOnCourt = playingTime.Value;
                player.TimeOffCourt = matchDuration - playingTime.Value;

                // Off court is the full-game total minus the on-court sum: a team with 80 points
                // that scored 50 with this player on court gets 30 while the player is off court.
                player.ScoreChangeWhileOffCourt.OwnTeam = ownTeamEntry.Points - player.ScoreChangeWhileOnCourt.OwnTeam;
                player.ScoreChangeWhileOffCourt.OpponentTeam = opponentTeamEntry.Points - player.ScoreChangeWhileOnCourt.OpponentTeam;
                // WhileOffCourt starts at zero, so += here sets it to the difference.
                player.Assists.WhileOffCourt += ownTeamEntry.AssistsCount - player.Assists.WhileOnCourt;
                player.Rebounds.WhileOffCourt += ownTeamEntry.TotalReboundsCount - player.Rebounds.WhileOnCourt;
                player.Steals.WhileOffCourt += ownTeamEntry.StealsCount - player.Steals.WhileOnCourt;
                player.Turnovers.WhileOffCourt += ownTeamEntry.TotalTurnoversCount - player.Turnovers.WhileOnCourt;

                players.Add(player);
            }

            // Sorted by ShirtNumber's default ordering, so that type must be comparable for
            // OrderBy to work.
            teamModel.Players = players.OrderBy(p => p.ShirtNumber).ToArray();

            return teamModel;
        }
    }
}
