namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    /// <summary>
    /// Why a container in the action log is flagged for the statistician: User is a flag set by
    /// hand, the others are set by the flaggers.
    /// </summary>
    public enum ActionContainerFlag
    {
        User,
        NoActiveGk,
        EjectedByCard,
        PlayerNotOnPitch,
        PlayerAlreadyOnPitch,
        SecondYellowWithoutFirst,
        ExcessiveYellowCards,
        YellowCardWithVar,
        InjuredPlayerNotFound,
        InjuredPlayerOffPitch,
        VarIsLinkedToDifferentItemTypeThanSelected,
        GoalKeeperChangeWithNotActiveKeeper,
        EffectActionGameTimeIsEarlierThatCauseAction,
        EffectAndCauseActionsHasSameTeams,
        KickOffWithoutScoring,
        ScoringActionWithoutKickOff,
        ReturnSubstitution,
        LimitOfSubstitutions
    }
}
