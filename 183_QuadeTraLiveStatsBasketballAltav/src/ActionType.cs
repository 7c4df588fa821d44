/*
 * Kinds of game action; None is 0, so default(ActionType) is None and FreeThrow is 1.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ActionType
    {
        None,
        FreeThrow,
        TwoPoints,
        ThreePoints,
        Turnover,
        Steal,
        Foul,
        FoulOn,
        Rebound,
        JumpBall,
        Block,
        Assist,
        Substitution,
        TimeOut
    }
}
