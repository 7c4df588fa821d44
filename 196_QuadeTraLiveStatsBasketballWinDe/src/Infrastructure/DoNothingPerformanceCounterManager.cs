using Microsoft.AspNet.SignalR.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// The SignalR performance counter manager of the desktops: they keep no performance counters.
    /// </summary>
    public class DoNothingPerformanceCounterManager : IPerformanceCounterManager
    {
    }
}
