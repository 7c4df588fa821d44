/*
 * Provides the abstract base for scoring actions. It copies the success flag and the second-chance
 * and points-off-turnover flags from the model, and leaves each subclass to supply MadePoints.
 * Only made shots add points to the stats summary.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public enum FieldGoalType
{
    TwoPoints,
    ThreePoints
}

public abstract class Shot : GameAction
{
    protected Shot(ScoringActionModel scoringActionModel) : base(scoringActionModel)
    {
        Succeeded = scoringActionModel.Succeeded;
        SecondChancePoints = scoringActionModel.SecondChancePoints;
        PointsFromTurnover = scoringActionModel.PointsFromTurnover;
    }

    public bool Succeeded { get; }
    public abstract int MadePoints { get; }

    public bool SecondChancePoints { get; }
    public bool PointsFromTurnover { get; }

    internal override StatsSummary ConvertToStatsSummary()
    {
        // For example, a subclass whose MadePoints is 3 adds 3 when Succeeded and 0 when missed.
        return new StatsSummary
        {
            PointsCount = Succeeded ? MadePoints : 0
        };
    }
    
    public override string GetGameSummaryDisplayString()
    {
        // Missed shots, and shots with no player summary, show nothing. There is no fallback to
        // the team total.
        if (StatsSummaryForPlayer == null || !Succeeded)
        {
            return string.Empty;
        }

        return $"({StatsSummaryForPlayer.PointsCount})";
    }
}
