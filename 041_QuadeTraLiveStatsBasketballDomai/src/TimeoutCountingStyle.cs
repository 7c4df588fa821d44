/*
 * Enumerates three timeout counting styles: Half, Period and Unlimited.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands
{
    public enum TimeoutCountingStyle
    {
        Half,
        Period,
        Unlimited
    }
}
