namespace QuadeTra.LiveStats.Football.Domain.State
{
    /// <summary>
    /// State of the whole game, in order: everything before PeriodInProgress is before the game.
    /// The names after the blank line stand for the same states.
    /// </summary>
    public enum GameState
    {
        PreGame,
        PreMatch,
        PreMatchChooseKickOffTeam,
        PreMatchChooseDirection,
        PreMatchPrepareForKickOff,
        FirstPeriodAwaitingKickOff,
        PeriodInProgress,
        PostGame,
        PostFinal,
        GameAbandoned,

        Initial = PreGame,
        Running = PeriodInProgress,
        Live = PeriodInProgress,
        Finished = PostGame,
        Completed = PostFinal,
        Abandoned = GameAbandoned
    }
}
