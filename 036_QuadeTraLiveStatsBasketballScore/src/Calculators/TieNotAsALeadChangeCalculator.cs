/*
 * Supplies the base calculator's hooks with a stricter lead-change rule. When a time range starts
 * mid-game, it seeds the score with every shot from the start of period 1 up to the range start,
 * so leads held on entering the range are carried in.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

public class TieNotAsALeadChangeCalculator : ScoringStatisticsCalculatorBase
{
    internal override Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules)
    {
        return GetScoreBeforeRange(gameActions, timeRange, gameRules);
    }

    protected override bool IsLeadChanged(TeamIdDto leadingTeam, Score score)
    {
        TeamIdDto loadingTeamByScore = GetLeadingTeamByScore(score);

        // A change needs a leader different from the last team ahead and both teams on the board:
        // 0-2 at the start doesn't count, while 2-0 followed by 2-3 does. Team1 retaking the lead
        // after a tie isn't counted either, because the base calculator remembers the last leader
        // through ties.
        return loadingTeamByScore != TeamIdDto.Unspecified && matchingLeadingTeam(loadingTeamByScore) && score.Team1Score != 0 && score.Team2Score != 0;

        bool matchingLeadingTeam(TeamIdDto loadingTeamByScore1) => loadingTeamByScore1 != leadingTeam;
    }
        
    private static Score GetScoreBeforeRange(IEnumerable<GameAction> gameActions, MatchTimeRange range, GameRulesInfoDto gameRules)
    {
        Score score = new();

        // A missing range, a range without a start or a range starting at match start means nothing
        // comes before it, so the score starts at zero.
        if (range == null || range.From == null || range.From.CalculateMatchTime(gameRules) == GameTime.GetMatchStartTime(gameRules).MatchTime)
        {
            return score;
        }

        foreach (Shot shot in ShotsFilterer.FilterShots(gameActions, new MatchTimeRange { From = new PeriodTime(1, false, gameRules.PeriodLength), To = range.From }, gameRules))
        {
            shot.Apply(score);
        }
        return score;
    }
}
