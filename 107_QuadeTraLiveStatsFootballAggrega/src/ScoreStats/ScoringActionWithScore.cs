/*
 * Holds a scoring action with the score before it and the score after adding that action's point
 * to its team, computed once in the constructor.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats;

public class ScoringActionWithScore
{
    public ScoringActionWithScore(Stats scoreBefore, ScoringAction scoringAction)
    {
        ScoreBefore = scoreBefore;
        ScoringAction = scoringAction;
        ScoreAfter = ScoreBefore.AddToTeam(ScoringAction.PointForTeam());
    }

    public Stats ScoreBefore { get; }
    public ScoringAction ScoringAction { get; }
    public Stats ScoreAfter { get; }
    /// <summary>
    /// True when the teams are level after this action, for example one-nil followed by an
    /// equaliser.
    /// </summary>
    public bool IsTying => ScoreAfter.AreStatsEqual();
}
