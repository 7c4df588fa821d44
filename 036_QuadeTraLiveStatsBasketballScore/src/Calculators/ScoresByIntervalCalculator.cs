/*
 * Splits a game's scoring into half-period buckets: two entries per regulation period plus one per
 * overtime, sized from the latest action, then every shot is applied in time order to the bucket
 * for its period and half. A trailing entry is dropped when the latest action sits above the half
 * mark of its period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

internal class ScoresByIntervalCalculator
{
    public static List<ScoreWithPeriod> GetScoresByInterval(GameAction[] gameActions, GameRulesInfoDto gameRules)
    {
        // An empty list here also keeps Last() below from throwing on an empty sequence.
        if (!gameActions.Any())
        {
            return [];
        }

        List<ScoreWithPeriod> periodScores = [];
        GameTime gameTime = gameActions.OrderBy(x => x.MatchTime).Last().Time;

        Period lastPeriod = gameTime.PeriodTime.Period;
            
        // Reaching overtime means every regulation period was played, so each of them gets both
        // halves.
        if (lastPeriod.IsOvertime)
        {
            for(int i=0;i<gameRules.NumberOfPeriods; i++)
            {
                periodScores.Add(new ScoreWithPeriod(new Period(i+1,false)));
                periodScores.Add(new ScoreWithPeriod(new Period(i+1,false)));
            }

            for (int i = 0; i < lastPeriod.Number; i++)
            {
                periodScores.Add(new ScoreWithPeriod(new Period(i + 1, true)));
            }
        }
        else
        {
            for (int i = 0; i < lastPeriod.Number; i++)
            {
                periodScores.Add(new ScoreWithPeriod(new Period(i+1, false)));
                periodScores.Add(new ScoreWithPeriod(new Period(i+1, false)));
            }
        }

        foreach (Shot shot in gameActions.Where(a => a is Shot).Cast<Shot>().OrderBy(x=>x.MatchTime))
        {
            ScoreWithPeriod scorePeriod;
            if (shot.Period.IsOvertime)
            {
                scorePeriod = periodScores.Single(x => x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
            }
            else if (shot.Time.PeriodTime.Time > TimeSpan.FromMinutes(gameRules.PeriodLength.TotalMinutes / 2))
            {
                // A period time above half the period length picks the period's first entry; e.g.
                // with 10-minute periods a shot at 7:30 lands in the first entry, one at 3:00 in
                // the second.
                scorePeriod = periodScores.First(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
            }
            else
            {
                scorePeriod = periodScores.Last(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
            }
            shot.Apply(scorePeriod);
        }

        // The same half-mark test on the latest action removes the final entry, e.g. a game last
        // seen at 6:00 of a 10-minute period loses its last bucket.
        if (gameTime.PeriodTime.Time > TimeSpan.FromMinutes(gameRules.PeriodLength.TotalMinutes / 2 ))
        {
            periodScores.RemoveAt(periodScores.Count - 1);
        }
        return periodScores;
    }
}
