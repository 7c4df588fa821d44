/*
 * Football playing positions, the specific roles first and the general Forward, Defender and
 * Midfielder last; values are implicit, starting with Striker at 0.
 */
namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    public enum PlayingPosition
    {
        Striker,
        LeftWinger,
        RightWinger,
        LeftForward,
        RightForward,
        CenterAttackingMidfield,
        CenterDefensiveMidfield,
        LeftMidfield,
        RightMidfield,
        CenterMidfield,
        LeftBack,
        RightBack,
        RightWingBack,
        LeftWingBack,
        CenterBack,
        GoalKeeper,
        Forward,
        Defender,
        Midfielder
    }
}
