/*
 * Kinds of play-by-play action, numbered in order from FaceOff as 0, so reordering members changes
 * their numeric values.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public enum ActionType
    {
        FaceOff,
        Goal,
        Penalty,
        PenaltyShot,
        PeriodEnd,
        PeriodStart,
        PowerPlayEnd,
        PowerPlayStart,
        Return,
        ShootoutShot,
        Shot,
        Substitution,
        Timeout,
    }
}
