/*
 * Rebound kinds, offensive or defensive, each with a dead-ball variant; Unknown is zero.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Rebounds
{
    public enum ReboundType
    {
        Unknown,
        Defensive,
        Offensive,
        DefensiveDeadBall,
        OffensiveDeadBall,
    }
}
