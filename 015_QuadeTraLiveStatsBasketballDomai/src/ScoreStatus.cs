/*
 * Whether a score is reliable; Reliable is the zero default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum ScoreStatus
    {
        Reliable = 0,
        Unreliable = 1
    }
}
