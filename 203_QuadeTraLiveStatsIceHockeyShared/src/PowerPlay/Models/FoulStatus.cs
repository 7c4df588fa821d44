/*
 * Foul states, with Scheduled as 0, the default for an unset field.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public enum FoulStatus
    {
        Scheduled = 0,
        Started,
        Ended
    }
}
