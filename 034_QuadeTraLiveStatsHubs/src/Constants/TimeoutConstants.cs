/*
 * Fixed timeouts shared within this assembly: five seconds each for game deletion and open-status
 * checks, and five minutes for takeover.
 */
namespace QuadeTra.LiveStats.Hubs.Constants;

internal static class TimeoutConstants
{
    internal static readonly TimeSpan DeleteGameTimeout = TimeSpan.FromSeconds(5);
    internal static readonly TimeSpan GameOpenStatusTimeout = TimeSpan.FromSeconds(5);
    internal static readonly TimeSpan GameTakeoverTimeout = TimeSpan.FromMinutes(5);
}
