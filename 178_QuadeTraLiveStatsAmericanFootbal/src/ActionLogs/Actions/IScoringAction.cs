/*
 * Scoring actions expose a score change and a flag that lets a penalty nullify it.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IScoringAction : IActionWithTeam, IActionWithPlayer
    {
        Score ScoreDelta { get; }
        bool NullifiedByPenalty { get; set; }
    }
}
