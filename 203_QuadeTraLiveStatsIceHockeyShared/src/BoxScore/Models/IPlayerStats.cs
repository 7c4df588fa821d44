/*
 * Read-only skater statistics covering scoring, shots, blocks, penalties, face-offs and on-ice
 * plus and minus, with per-period arrays beside several totals.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models
{
    public interface IPlayerStats
    {
        int ShotsOnGoal { get; }
        int[] ShotsOnGoalPerPeriod { get; }
        int Goals { get; }
        int[] GoalsPerPeriod { get; }
        int Assists { get; }
        int[] AssistsPerPeriod { get; }
        int Blocks { get; }
        int[] BlocksPerPeriod { get; }
        int Penalties { get; }
        int[] PenaltiesPerPeriod { get; }
        /// <summary>
        /// Counts of goals by special goal kind, whose names parallel GoalType members.
        /// </summary>
        int UnassistedGoals { get; }
        int EmptyNetGoals { get; }
        int HatTrickGoals { get; }
        int GameWinningGoals { get; }
        int OverTimeGoals { get; }
        int FirstGoals { get; }
        int DelayedPenaltyGoals { get; }
        int GameTyingGoals { get; }
        int ShootoutGoals { get; }
        int PenaltyShotGoals { get; }
        int PenaltyShotsOnGoal { get; }
        /// <summary>
        /// Penalty counts split by penalty class, followed by penalty minutes in total and per
        /// period.
        /// </summary>
        int MinorPenalties { get; }
        int MajorPenalties { get; }
        int Misconducts { get; }
        int GameMisconducts { get; }
        int Disqualifications { get; }
        int MatchPenalties { get; }
        int PenaltyMinutes { get; }
        int[] PenaltyMinutesPerPeriod { get; }
        /// <summary>
        /// Power-play and short-handed goals and shots, each as a total and per period.
        /// </summary>
        int PowerPlayGoals { get; }
        int[] PowerPlayGoalsPerPeriod { get; }
        int ShortHandedGoals { get; }
        int[] ShortHandedGoalsPerPeriod { get; }
        int PowerPlayShots { get; }
        int[] PowerPlayShotsPerPeriod { get; }
        int ShortHandedShots { get; }
        int[] ShortHandedShotsPerPeriod { get; }
        /// <summary>
        /// FaceOffs, won and lost are separate members, and wins are also split by strength
        /// situation.
        /// </summary>
        int FaceOffs { get; }
        int FaceOffsWon { get; }
        int[] FaceOffsWonPerPeriod { get; }
        int FaceOffsLost { get; }
        int[] FaceOffsLostPerPeriod { get; }
        int FaceOffsWonAtEvenStrength { get; }
        int FaceOffsWonAtPowerPlay { get; }
        int FaceOffsWonWhileShortHanded { get; }
        /// <summary>
        /// OnIcePlus and OnIceMinus are kept apart rather than as one net figure.
        /// </summary>
        int OnIcePlus { get; }
        int OnIceMinus { get; }
        int Points { get; }
    }
}
