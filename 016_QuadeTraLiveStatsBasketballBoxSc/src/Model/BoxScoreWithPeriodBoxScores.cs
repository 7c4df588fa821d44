/*
 * Keeps a whole-match box score plus one box score per period inside a match time range, and feeds
 * each statistic into both. The constructor sets the time range first: the given range, or one
 * built from the game rules and the last period's finish time. It then creates the per-period box
 * scores for periods that fall in that range. ApplyStatistic and ApplyPlusMinusStatistic always
 * update Total, but update a period box score only when one was created for the statistic's
 * period. When CombineOvertimes is set, every overtime maps to the single key Period(-1, true).
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public class BoxScoreWithPeriodBoxScores
    {
        private readonly GameRulesInfoDto _gameRules;
        
        public bool CombineOvertimes { get; }
        
        public BoxScore Total { get; }

        public Dictionary<Period, BoxScore> PeriodBoxScores { get; }
        
        public MatchTimeRange TimeRange { get; }
        
        public BoxScoreWithPeriodBoxScores(
            List<PlayerModel> team1Players,
            List<PlayerModel> team2Players,
            bool combineOvertimes,
            MatchTimeRange timeRange,
            PeriodInfoModel[] periods,
            GameRulesInfoDto gameRules)
        {
            _gameRules = gameRules;
            CombineOvertimes = combineOvertimes;
            Total = new BoxScore(team1Players, team2Players);
            PeriodBoxScores = new Dictionary<Period, BoxScore>();
            // If no range is passed and the rules or the period list are missing or empty,
            // TimeRange stays null, and the constructor then creates no period box scores.
            TimeRange = timeRange ?? CreateFullMatchTimeRange(gameRules, periods);
            
            // Must come after the assignments above, because it reads TimeRange, _gameRules and
            // CombineOvertimes.
            InitializePeriodBoxScores(team1Players, team2Players, periods);
        }
        
        private static MatchTimeRange CreateFullMatchTimeRange(
            GameRulesInfoDto gameRules, PeriodInfoModel[] periodModels)
        {
            if (gameRules == null || periodModels == null || periodModels.Length == 0)
            {
                return null;
            }

            return new MatchTimeRange
            {
                From = new PeriodTime(1, false, gameRules.PeriodLength),
                To = new PeriodTime(
                    periodModels.Last().Period.Number, 
                    periodModels.Last().Period.IsOvertime, 
                    periodModels.Last().FinishTime)
            };
        }

        internal void ApplyStatistic(BoxScoreStatistic statistic)
        {
            statistic.Apply(Total);

            // A statistic whose period has no entry, such as one outside the time range, still
            // counts toward Total but toward no period.
            var boxScorePeriod = statistic.Time.PeriodTime.Period.IsOvertime && CombineOvertimes
                ? new Period(-1, true)
                : statistic.Time.PeriodTime.Period;
                
            if (PeriodBoxScores.TryGetValue(boxScorePeriod, out var periodBoxScore))
            {
                statistic.Apply(periodBoxScore);
            }
        }

        internal void ApplyPlusMinusStatistic(IPlusMinusAffectingStatistic statistic, PlayersOnCourt playersOnCourt)
        {
            statistic.UpdatePlusMinus(Total, playersOnCourt);

            // Uses the same period mapping as ApplyStatistic, so plus-minus lands in the same
            // period box score as the other statistics.
            var boxScorePeriod = statistic.Time.PeriodTime.Period.IsOvertime && CombineOvertimes
                ? new Period(-1, true)
                : statistic.Time.PeriodTime.Period;
                
            if (PeriodBoxScores.TryGetValue(boxScorePeriod, out var periodBoxScore))
            {
                statistic.UpdatePlusMinus(periodBoxScore, playersOnCourt);
            }
        }

        private void InitializePeriodBoxScores(
            List<PlayerModel> team1Players,
            List<PlayerModel> team2Players,
            IEnumerable<PeriodInfoModel> periodModels)
        {
            if (TimeRange == null || !TimeRange.IsDefined())
            {
                return;
            }

            var rangeFromMatchTime = TimeRange.From.CalculateMatchTime(_gameRules);
            var rangeToMatchTime = TimeRange.To.CalculateMatchTime(_gameRules);
            
            foreach (var periodModel in periodModels)
            {
                // The period's match time is computed from its number, overtime flag and length,
                // and is then compared against the range bounds.
                var periodModelTime = new PeriodTime(periodModel.Period.Number, periodModel.Period.IsOvertime, periodModel.Length);
                var periodMatchTime = periodModelTime.CalculateMatchTime(_gameRules);
                
                // The bounds are half-open: a period whose match time equals the range's From is
                // kept, and one equal to the range's To is skipped.
                if (periodMatchTime < rangeFromMatchTime || periodMatchTime >= rangeToMatchTime)
                {
                    continue;
                }

                var period = periodModel.Period.IsOvertime && CombineOvertimes
                    ? new Period(-1, true)
                    : new Period(periodModel.Period.Number, periodModel.Period.IsOvertime);

                // With combined overtimes, the first and second overtimes both map to Period(-1,
                // true). This check creates that box score only once, since a second Add with the
                // same key would throw.
                if (!PeriodBoxScores.ContainsKey(period))
                {
                    var periodBoxScore = new BoxScore(team1Players, team2Players);
                    PeriodBoxScores.Add(period, periodBoxScore);
                }
            }
        }
    }
}
