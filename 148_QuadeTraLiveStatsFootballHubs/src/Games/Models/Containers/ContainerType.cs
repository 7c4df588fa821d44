namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

/// <summary>
/// The kind of a logged container, so clients can tell the serialized containers apart.
/// </summary>
public enum ContainerType
{
    GameStart,
    Goal,
    Booking,
    InjuryTime,
    PhaseEnd,
    PhaseSetup,
    PhaseStart,
    Substitution,
    GoalKeeperChange,
    Shot,
    Injury,
    Corner,
    ThrowIn,
    Penalty,
    FreeKick,
    GoalKick,
    GameEnd,
    PenaltyShootout,
    PenaltyShootoutPlayersChange,
    Recovery,
    GameAbandon,
    Var,
    KickOffAfterScoring
}
