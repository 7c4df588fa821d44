namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    /// <summary>
    /// Covers how the drive has been lost
    /// </summary>
    public enum RedZoneDriveEndType
    {
        /// <summary>
        /// Failed field goal attempt, we started in the red zone but lost possession.
        /// </summary>
        FieldGoalMissed,

        /// <summary>
        /// Lost after a turnover on downs (SelectableDownOutcome.TurnoverOnDowns).
        /// </summary>
        Downs,

        /// <summary>
        /// Drive ended after a thrown interception.
        /// </summary>
        Interception,

        /// <summary>
        /// Drive ended after a losing a fumble to the other team.
        /// </summary>
        Fumble,

        /// <summary>
        /// Our team was in the red zone, all periods were over and we lost possesion of the ball.
        /// </summary>
        EndOfHalf,

        /// <summary>
        /// Our team was in the red zone, the game was over and we lost possesion of the ball.
        /// </summary>
        EndOfGame,
    }
}
