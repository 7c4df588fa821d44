/*
 * Kinds of game action. None comes first, so it is 0 and the default for an unset ActionType.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

internal enum ActionType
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
    TimeOut,
    HeadCoachChallenge,
    Participation,
    FightingFoul
}
