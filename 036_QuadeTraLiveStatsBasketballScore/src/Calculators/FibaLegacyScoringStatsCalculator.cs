/*
 * Plugs into the shared base calculator with a start score that is always a fresh Score, even when
 * a time range starts mid-game, and with a looser lead-change rule.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

public class FibaLegacyScoringStatsCalculator : ScoringStatisticsCalculatorBase
{
    internal override Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules)
    {
        return new();
    }

    protected override bool IsLeadChanged(TeamIdDto leadingTeam, Score score)
    {
        TeamIdDto loadingTeamByScore = GetLeadingTeamByScore(score);

        // True when a team leads and it is not the last team that led; with no earlier leader, the
        // first lead of the game counts, e.g. 2-0.
        return loadingTeamByScore != TeamIdDto.Unspecified && !leadingTeamEquals(loadingTeamByScore);

        bool leadingTeamEquals(TeamIdDto leadingTeamByScore1) => leadingTeamByScore1 == leadingTeam;
    }
}
