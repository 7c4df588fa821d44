/*
 * Clock status values; Unknown is listed first, so it is zero and the default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Clocks
{
    public enum ClockStatus
    {
        Unknown,
        Started,
        Stopped,
        Adjusted
    }
}
