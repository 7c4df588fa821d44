namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Marks put on a game action to note a state the code treats as inconsistent or noteworthy.
    /// </summary>
    public enum GameActionFlag
    {
        /// <summary>
        /// The values have no explicit numbers and take their numbers from their order, so new
        /// members go at the end.
        /// </summary>
        User,
        /// <summary>
        /// The player is not on court
        /// </summary>
        PlayerNotOnCourt,
        
        /// <summary>
        /// Missing defensive rebound after missed shot action
        /// </summary>
        MissingRebound,
        
        /// <summary>
        /// Team associated with the fouls does not match the team of the player to which the foul is allocated
        /// </summary>
        InvalidFreeThrowTeam,
        
        /// <summary>
        /// Marks a free throw that has no link to a foul.
        /// </summary>
        FreeThrowNotLinkedToFoul,
        
        /// <summary>
        /// The player is already on court
        /// </summary>
        PlayerAlreadyOnCourt,
        
        /// <summary>
        /// Action is registered ahead game clock
        /// </summary>
        RegisteredAheadGameClock,
        
        /// <summary>
        /// Marks an action that does not match the current ball possession.
        /// </summary>
        InvalidBallPossessionForGivenAction
    }
}
