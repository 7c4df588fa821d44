namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    /// <summary>
    /// Covers how the drive has been obtained.
    /// </summary>
    public enum DriveObtained
    {
        /// <summary>
        /// This will be the first drive of the game or the first drive of the half or the second half kickoff.
        /// </summary>
        Kickoff,

        /// <summary>
        /// The other team punted the last drive and our team gets possession.
        /// </summary>
        Punt,

        /// <summary>
        /// The other team threw an interception and our team gets possession.
        /// </summary>
        Interception,

        /// <summary>
        /// The other team fumbled the ball and our team gets possession. 
        /// </summary>
        Fumble,

        /// <summary>
        /// Our team turned the ball over on downs and gets possession for a new drive.
        /// </summary>
        Downs,
    
        /// <summary>
        /// Our team attempted to score a field goal and failed, other team gets possession.
        /// </summary>
        FieldGoalMissed,

        /// <summary>
        /// Outside the root, keep this to accommodate new changes with new plays that have yet to be added.
        /// </summary>
        Unknown
    }
}
