namespace QuadeTra.LiveStats.Football.Domain.State
{
    /// <summary>
    /// Steps of a phase before and at its start, in order. The flows name them after what the
    /// step prepares; the game state and the commands use the other names, which stand for the
    /// same steps.
    /// </summary>
    public enum PhaseStartState
    {
        Setup,
        PreparedForTakingPenalties,
        KickOffTeamSelected,
        PreparedForFirstHalfKickOff,
        PreparedForSecondHalfKickOff,
        Started,

        Pending = Setup,
        WaitForPlayersOnPitch = PreparedForTakingPenalties,
        PreMatchChooseKickOffTeam = PreparedForTakingPenalties,
        DoKickOff = KickOffTeamSelected,
        PreMatchChooseDirection = KickOffTeamSelected,
        ChooseAttackDirection = PreparedForFirstHalfKickOff,
        PreMatchPrepareForKickOff = PreparedForFirstHalfKickOff,
        WaitingForKickOff = PreparedForSecondHalfKickOff,
        FirstPeriodAwaitingKickOff = PreparedForSecondHalfKickOff,
        KickOff = Started,
        InProgress = Started
    }
}
