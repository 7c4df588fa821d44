/*
 * Builds the HTML body of a player plus-minus report for one fixture. GenerateReportBodyHtml reads
 * the game setup, works out the time range and match length, and fetches per-player on-court
 * intervals and the full-game box score. ConvertTeam then turns each team's players into models of
 * what their team and the opponent did while that player was on and off court. Off-court figures
 * are the full-game totals minus the summed on-court ones. The two teams are ordered by team
 * advantage and rendered through a Razor template whose name GetTemplatePaths exposes.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using RazorLight;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus
{
    public class PlayerPlusMinusGeneratorHelper
    {
        private readonly string _fixtureId;
        private readonly ScoreService _scoreService;
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
        private readonly BoxScoreService _boxScoreAggregator;
        private readonly IGameAggregator _gameAggregator;
        private readonly IRazorLightEngine _razorLightEngine;
        private readonly NamesFormat _namesFormat;
        private readonly bool _isRtlLanguage;

        /// <summary>
        /// GetTemplatePaths returns this key, and GenerateReportBodyHtml renders the template
        /// stored under it.
        /// </summary>
        private const string PlayerPlusMinusTemplateName = "ReportsBase.PlayerPlusMinus.PlayerPlusMinusTemplate.cshtml";

        /// <summary>
        /// Builds a new array on each access.
        /// </summary>
        public static string[] GetTemplatePaths => new[]
        {
            PlayerPlusMinusTemplateName
        };

        public PlayerPlusMinusGeneratorHelper(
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

        /// <summary>
        /// Pass null to cover the game from the start of period 1 up to the latest known game time.
        /// </summary>
        public string GenerateReportBodyHtml(MatchTimeRange? range)
        {
            var scoreSheet = _gameAggregator.GetAggregatedValue(_fixtureId);
            var gameRules = scoreSheet.GameSetup.GameRules;
            // A team one with no details is treated as having the home advantage.
            var stronger = scoreSheet.GameSetup.TeamOne.Details?.TeamAdvantage ?? TeamAdvantageDto.Home;
            range ??= new MatchTimeRange
            {
                From = new PeriodTime(1, false, gameRules.PeriodLength),
                To = _scoreService.GetLatestKnownGameTime(_fixtureId).PeriodTime
            };

            // The match duration comes from the end of the range alone; every player's off-court
            // time is measured against it.
            var matchDuration = range.To.CalculateMatchTime(gameRules);

            var playersOnCourtTimings = _playersOnCourtAggregator.GetPlayersPlayingStats(_fixtureId, range).PlayerStats;
            // This box score has no interval bounds; ConvertTeam subtracts on-court sums from it
            // to get off-court figures.
            var boxScore = _boxScoreAggregator.GetBoxScore(_fixtureId);

            var team1 = ConvertTeam(TeamIdDto.Team1, scoreSheet.GameSetup.TeamOne, matchDuration,
                playersOnCourtTimings[TeamIdDto.Team1], boxScore);
            var team2 = ConvertTeam(TeamIdDto.Team2, scoreSheet.GameSetup.TeamTwo, matchDuration,
                playersOnCourtTimings[TeamIdDto.Team2], boxScore);

            // The stronger side is listed first. Home and Unknown put team one first; any other
            // value puts team two first.
            var reportTeamOne = stronger.In(TeamAdvantageDto.Home, TeamAdvantageDto.Unknown) ? team1 : team2;
            var reportTeamTwo = stronger.In(TeamAdvantageDto.Home, TeamAdvantageDto.Unknown) ? team2 : team1;

            var model = new PlusMinusModel
            {
                IsRtl = _isRtlLanguage,
                NamesFormat = _namesFormat,
                Team1 = reportTeamOne,
                Team2 = reportTeamTwo
            };

            // Blocks on the async render through Result, so the caller waits for the finished
            // HTML.
            return _razorLightEngine.CompileRenderAsync(PlayerPlusMinusTemplateName, model).Result;
        }

        /// <summary>
        /// Returns only active players with a positive playing time, sorted by shirt number. For
        /// each one, the team and opponent box scores of every on-court interval, bounded by the
        /// substitution ids that open and close it, are added up. The full-game totals minus those
        /// sums give the off-court figures.
        /// </summary>
        private TeamModel ConvertTeam(TeamIdDto teamId,
            SharedAggregators.Setups.Models.TeamModel team,
            TimeSpan matchDuration,
            Player[] onCourtStats,
            BoxScore.Model.BoxScore fullBoxScore)
        {
            var teamModel = new TeamModel(team.Details.GetName(_namesFormat));

            var players = new List<PlayerModel>();
            foreach (var registeredPlayer in team.Players)
            {
                if (registeredPlayer.IsActive == false)
                {
                    continue;
                }

                // A player with no on-court record gets zero playing time and is left out by the
                // next check.
                var onCourtStat = onCourtStats.FirstOrDefault(s => s.Id == registeredPlayer.Id.LiveStatsId);
                var playingTime = onCourtStat?.CalculatePlayingTime() ?? TimeSpan.Zero;
                if (playingTime <= TimeSpan.Zero)
                {
                    continue;
                }

                var player = new PlayerModel(registeredPlayer);
                var fullTeamEntry = fullBoxScore.GetTeamEntry(teamId);
                var fullOpponentTeamEntry = fullBoxScore.GetTeamEntry(teamId.Opponent());

                if (onCourtStat is not null)
                {
                    foreach (var onCourtInterval in onCourtStat.OnCourtIntervals)
                    {
                        var onCourtBoxScore =
                            _boxScoreAggregator.GetBoxScore(_fixtureId, onCourtInterval.FromSubId, onCourtInterval.ToSubId);
                        var onCourtTeamEntry = onCourtBoxScore.GetTeamEntry(teamId);
                        var onCourtOpponentTeamEntry = onCourtBoxScore.GetTeamEntry(teamId.Opponent());
                        // Intervals are summed, so a player with several stints gets the total
                        // across all of them.
                        player.ScoreChangeWhileOnCourt.OwnTeam += onCourtTeamEntry.Points;
                        player.ScoreChangeWhileOnCourt.OpponentTeam += onCourtOpponentTeamEntry.Points;

                        player.Assists.WhileOnCourt += onCourtTeamEntry.AssistsCount;
                        player.Rebounds.WhileOnCourt += onCourtTeamEntry.TotalReboundsCount;
                        player.Steals.WhileOnCourt += onCourtTeamEntry.StealsCount;
                        player.Turnovers.WhileOnCourt += onCourtTeamEntry.TotalTurnoversCount;
                    }
                }

                player.TimeOnCourt = playingTime;
                // Worked: a 40-minute match and 25 minutes played give 15 minutes off court.
                player.TimeOffCourt = matchDuration - playingTime;

                // Worked: the team scored 80 in all and 50 during this player's stints, so 30 were
                // scored while the player sat; ScoreChange.Difference then gives own minus
                // opponent points.
                player.ScoreChangeWhileOffCourt.OwnTeam = fullTeamEntry.Points - player.ScoreChangeWhileOnCourt.OwnTeam;
                player.ScoreChangeWhileOffCourt.OpponentTeam = fullOpponentTeamEntry.Points - player.ScoreChangeWhileOnCourt.OpponentTeam;

                // Assists, rebounds, steals and turnovers split the same way: team total minus the
                // on-court sum.
                player.Assists.WhileOffCourt += fullTeamEntry.AssistsCount - player.Assists.WhileOnCourt;
                player.Rebounds.WhileOffCourt += fullTeamEntry.TotalReboundsCount - player.Rebounds.WhileOnCourt;
                player.Steals.WhileOffCourt += fullTeamEntry.StealsCount - player.Steals.WhileOnCourt;
                player.Turnovers.WhileOffCourt += fullTeamEntry.TotalTurnoversCount - player.Turnovers.WhileOnCourt;

                players.Add(player);
            }
            // Ordering by shirt number fixes the row order the template receives.
            teamModel.Players = players.OrderBy(p => p.ShirtNumber).ToArray();
            return teamModel;
        }
    }
}
