namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    /// <summary>
    /// Covers how the drive ended.
    /// </summary>
    public enum DriveLost
    {
        /// <summary>
        /// Team scored touchdown and will defend kickoff.
        /// </summary>
        Touchdown,

        /// <summary>
        /// Team scored field goal successfully and will defend kickoff.
        /// </summary>
        FieldGoalMade,

        /// <summary>
        /// Team was not able to score a field goal. Other team will now get possession, possibly any place on the field.
        /// </summary>
        FieldGoalMissed,
    
        /// <summary>
        /// Team scored safety. It's scored against them. They will defend kickoff.
        /// </summary>
        Safety,

        /// <summary>
        /// Team punted the ball. Other team may receive punt at any place (usually after the 20 yard line when the offence started).
        /// </summary>
        Punt,

        /// <summary>
        /// Team threw an interception. Other team may receive punt at any place depending where the INT was thrown/happened.
        /// </summary>
        Interception,

        /// <summary>
        /// Team fumbled the ball and the other team recovered it.
        /// </summary>
        Fumble,
    
        /// <summary>
        /// Drive ended after a regular period ended (could be a half for a regular half).
        /// </summary>
        EndOfHalf, 

        /// <summary>
        /// Team had enough turnovers and fourth downs failures. At this point the coach decided to give up on the drive.
        /// </summary>
        Downs,

        /// <summary>
        /// Far too unexpected to put at a known reason, we can add a new reason in case we encounter new circumstances.
        /// </summary>
        Unknown
    }
}
