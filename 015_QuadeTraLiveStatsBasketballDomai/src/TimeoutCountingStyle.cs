/*
 * How timeouts are counted: per half, per period or unlimited.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum TimeoutCountingStyle
    {
        Half,
        Period,
        Unlimited
    }
}
