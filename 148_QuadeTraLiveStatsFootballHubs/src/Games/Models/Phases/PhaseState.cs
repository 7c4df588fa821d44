namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases
{
    /// <summary>
    /// The current phase's progress as the clients show it. ReadyForKickOff and Finished are
    /// other names of ReadyToKickOff and Ended.
    /// </summary>
    public enum PhaseState
    {
        Pending,
        SetupCompleted,
        KickOffTeamChosen,
        KickOffTeamAttackDirectionChosen,
        PlayersOnPitch,
        ReadyToKickOff,
        InProgress,
        Ended,
        Confirmed,

        ReadyForKickOff = ReadyToKickOff,
        Finished = Ended
    }
}
