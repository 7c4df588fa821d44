/*
 * Holds everything the box-score templates render for one game and maps the raw Team1/Team2 data
 * onto home and away sides. The side mapping depends on HomeTeamId, which reads only
 * Team1Details.Advantage, and each Home or Away accessor then picks the Team1 or Team2 value from
 * it. Scoring statistics and major fouls are private and are reached only through the derived
 * properties and GetMajorFouls. UpdateTeamRecord changes the two team details objects in place,
 * and GetOfficialsList turns the game details into one display string.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using BoxScoreModel = QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore
{
    public sealed class BoxScoreReportModel : ReportModelBase
    {
        private readonly ScoringStatistics _scoringStats;
        private readonly BoxScoreModel.MajorFoul[] _majorFouls;

        public BoxScoreModel.BoxScore BoxScore { get; }
        public Dictionary<Period, BoxScoreModel.BoxScore> PeriodBoxScores { get; }
        public TeamDetailsModel Team1Details { get; }
        public TeamDetailsModel Team2Details { get; }
        public bool ShowTeamRecord { get; set; }
        public bool IncludeConferenceRecord { get; set; }
        public List<ScoreWithPeriod> PeriodScores { get; }
        public GameDetailsModel GameDetails { get; }


        /// <summary>
        /// Counts every player entry of both teams, so a team with no player entries adds zero.
        /// </summary>
        public int PlayerCount
            => BoxScore.Team1BoxScore.GetAllPlayersBoxScoreEntries().Count()
                + BoxScore.Team2BoxScore.GetAllPlayersBoxScoreEntries().Count();
        /// <summary>
        /// Team1 counts as home only for Home. Any other advantage value, including
        /// an unknown one, makes Team2 the home side.
        /// </summary>
        public TeamIdDto HomeTeamId
            => Team1Details.Advantage switch
            {
                TeamAdvantageDto.Home => TeamIdDto.Team1,
                _ => TeamIdDto.Team2
            };
        /// <summary>
        /// Always the other side of HomeTeamId, so home and away never name the same team.
        /// </summary>
        public TeamIdDto AwayTeamId => HomeTeamId.Opponent();

        /// <summary>
        /// Example: a Team1 advantage of Away makes HomeTeamId Team2, so this returns
        /// _scoringStats.Team2 and the away property returns _scoringStats.Team1.
        /// </summary>
        public TeamScoringStatistics HomeTeamScoringStatistics => HomeTeamId == TeamIdDto.Team1 ? _scoringStats.Team1 : _scoringStats.Team2;
        public TeamScoringStatistics AwayTeamScoringStatistics => AwayTeamId == TeamIdDto.Team1 ? _scoringStats.Team1 : _scoringStats.Team2;
        public int TimesTiedCount => _scoringStats.TimesTiedCount;
        public TimeSpan TimeTied => _scoringStats.TimeTiedRounded;
        public int LeadChangesCount => _scoringStats.LeadChangesCount;
        public TeamDetailsModel HomeTeamDetails => HomeTeamId == TeamIdDto.Team1 ? Team1Details : Team2Details;
        public TeamDetailsModel AwayTeamDetails => AwayTeamId == TeamIdDto.Team1 ? Team1Details : Team2Details;

        public BoxScoreModel.TeamEntry HomeTeamBoxScore => HomeTeamId == TeamIdDto.Team1 ? BoxScore.Team1BoxScore : BoxScore.Team2BoxScore;
        public BoxScoreModel.TeamEntry AwayTeamBoxScore => AwayTeamId == TeamIdDto.Team1 ? BoxScore.Team1BoxScore : BoxScore.Team2BoxScore;

        /// <summary>
        /// Static and stateless; it only forwards to the AsPlayingTime extension.
        /// </summary>
        public static string FormatPlayingTime(TimeSpan playingTime)
        {
            return playingTime.AsPlayingTime();
        }

        public BoxScoreReportModel(BoxScoreModel.BoxScore boxScore,
            Dictionary<Period, BoxScoreModel.BoxScore> periodBoxScores,
            ScoringStatistics scoringStats,
            TeamDetailsModel team1Details,
            TeamDetailsModel team2Details,
            NamesFormat namesFormat,
            IEnumerable<BoxScoreModel.MajorFoul> majorFouls,
            List<ScoreWithPeriod> periodScores,
            GameDetailsModel gameDetails)
        {
            BoxScore = boxScore;
            _scoringStats = scoringStats;
            NamesFormat = namesFormat;
            Team1Details = team1Details;
            Team2Details = team2Details;
            PeriodScores = periodScores;
            GameDetails = gameDetails;
            // A null period dictionary becomes an empty one, so callers can enumerate
            // PeriodBoxScores without checking for null.
            PeriodBoxScores = periodBoxScores ?? [];
            // The fouls are copied into an array once here, so later filtering does not enumerate
            // the source again; a null sequence throws at this point.
            _majorFouls = majorFouls.ToArray();
        }

        public BoxScoreModel.MajorFoul[] GetMajorFouls(TeamIdDto teamId)
        {
            // Returns a new array on each call, and the array is empty when the team has no major
            // fouls.
            return _majorFouls.Where(f => f.TeamId == teamId).ToArray();
        }

        public void UpdateTeamRecord(bool isConferenceGame)
        {
            var winningTeam = BoxScore.GetWinningTeam();
            // When no winner is reported, neither team's record is changed.
            if (winningTeam == TeamIdDto.Unspecified)
            {
                return;
            }

            var winningTeamDetails = winningTeam == TeamIdDto.Team1 ? Team1Details : Team2Details;
            var losingTeamDetails = winningTeam == TeamIdDto.Team1 ? Team2Details : Team1Details;

            // Each call applies the result again; the data provider calls this once per model.
            winningTeamDetails.ApplyWin(isConferenceGame);
            losingTeamDetails.ApplyLoss(isConferenceGame);
        }

        public string GetOfficialsList()
        {
            List<string> officials = new List<string>();

            // Officials appear in a fixed order: commissioner, then referee, then umpires; a null
            // GameDetails yields an empty string.
            if (GameDetails?.Commissioner is not null)
            {
                officials.Add(GameDetails?.Commissioner.GetDisplayName());
            }

            if (GameDetails?.Referee is not null)
            {
                officials.Add(GameDetails?.Referee.GetDisplayName());
            }

            if (GameDetails is not null && GameDetails.Umpires.Any())
            {
                officials.AddRange(GameDetails.Umpires.Select(u => u.GetDisplayName()));
            }

            return string.Join(", ", officials);
        }
    }
}
