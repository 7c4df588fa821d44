/*
 * Power play states, with Pending as 0, the default for an unset field.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public enum PowerPlayStatus
    {
        Pending = 0,
        Started,
        Finished,
        Suspended
    }
}
