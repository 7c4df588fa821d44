namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases
{
    /// <summary>
    /// The game's progress as the clients show it, from set-up through kick-off to the end.
    /// </summary>
    public enum GameState
    {
        NotStarted,
        Setup,
        SetupCompleted,
        KickOffTeamChosen,
        AttackDirectionSet,
        PlayersOnPitch,
        ReadyForKickOff,
        InProgress,
        HalfTime,
        QuarterTime,
        Finished,
        Completed,
        Abandoned
    }
}
