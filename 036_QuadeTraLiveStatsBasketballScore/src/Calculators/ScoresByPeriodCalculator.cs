/*
 * Builds one score per period: shots kept by the time range are grouped by period and summed into
 * a ScoreWithPeriod for each entry of periodInfoModels, with an empty score where a period has no
 * shots. When a defined range is given, periods whose full-length PeriodTime falls inside the
 * range get a zero entry if they are missing, and the list is sorted by period.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

internal static class ScoresByPeriodCalculator
{
    public static List<ScoreWithPeriod> GetScoresByPeriod(GameAction[] gameActions, GameRulesInfoDto gameRules, PeriodInfoModel[] periodInfoModels, MatchTimeRange timeRange = null)
    {
        IGrouping<Period, Shot>[] shotGroups = ShotsFilterer.FilterShots(gameActions, timeRange, gameRules).GroupBy(s => s.Period).ToArray();
        List<ScoreWithPeriod> scores = [];
        foreach (PeriodInfoModel periodModel in periodInfoModels)
        {
            IGrouping<Period, Shot> shotGroup = shotGroups.FirstOrDefault(s => s.Key == periodModel.Period);
            // Periods without shots still get an entry, so the result has one item per period
            // model.
            scores.Add(shotGroup == null ? new ScoreWithPeriod(periodModel.Period) : GetPeriodScoreChange(shotGroup));
        }

        // Without a defined range the list keeps the order of periodInfoModels.
        if (timeRange == null || !timeRange.IsDefined())
        {
            return scores;
        }

        var timeRangeFrom = timeRange.From.CalculateMatchTime(gameRules);
        var timeRangeTo = timeRange.To.CalculateMatchTime(gameRules);

        foreach (PeriodInfoModel period in periodInfoModels)
        {
            PeriodTime periodTime = new(period.Period, period.Length);

            var matchTimePeriodEnd = periodTime.CalculateMatchTime(gameRules);

            // The window is half-open, so a period whose match time equals the range end is
            // skipped.
            if (matchTimePeriodEnd < timeRangeFrom || matchTimePeriodEnd >= timeRangeTo)
            {
                continue;
            }

            // Matching on both number and overtime flag keeps a period from being listed twice.
            if (!scores.Any(s => s.Period.Number == period.Period.Number && s.Period.IsOvertime == period.Period.IsOvertime))
            {
                scores.Add(new ScoreWithPeriod(period.Period) { Team1Score = 0, Team2Score = 0 });
            }
        }

        return scores
            .OrderBy(s => s.Period)
            .ToList();
    }

    private static ScoreWithPeriod GetPeriodScoreChange(IGrouping<Period, Shot> shotGroup)
    {
        ScoreWithPeriod scorePeriod = new(shotGroup.Key);
        foreach (Shot shot in shotGroup)
        {
            shot.Apply(scorePeriod);
        }

        return scorePeriod;
    }
}
