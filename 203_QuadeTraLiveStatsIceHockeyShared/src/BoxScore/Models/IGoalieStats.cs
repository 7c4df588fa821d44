/*
 * Read-only goalie totals: goals allowed and saves, each with per-period arrays, plus counts of
 * goals allowed by situation such as power play, empty net or shootout.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public interface IGoalieStats
    {
        int GoalsAllowed { get; }
        int[] GoalsAllowedPerPeriod { get; }
        int Saves { get; }
        int[] SavesPerPeriod { get; }
        int PowerPlayGoalsAllowed { get; }
        int ShortHandedGoalsAllowed { get; }
        /// <summary>
        /// Penalty shot situations and penalty shots allowed are kept as separate counts.
        /// </summary>
        int PenaltyShotSituations { get; }
        int PenaltyShotsAllowed { get; }
        int ShootoutGoalsAllowed { get; }
        int EmptyNetGoalsAllowed { get; }
        int UnassistedGoalsAllowed { get; }
        int HatTrickGoalsAllowed { get; }
        int GameWinningGoalsAllowed { get; }
        int OverTimeGoalsAllowed { get; }
        int FirstGoalsAllowed { get; }
        int DelayedPenaltyGoalsAllowed { get; }
        int GameTyingGoalsAllowed { get; }
    }
}
