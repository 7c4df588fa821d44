using System;

namespace QuadeTra.LiveStats.Connection.Schedulers;

/// <summary>
/// Handle to a repeating timed action; Cancel stops further runs.
/// </summary>
public interface IActionScheduler
{
    public void Cancel();
}

public interface IActionSchedulerFactory
{
    /// <summary>
    /// Creates scheduler with defined action, condition and timeout after
    /// </summary>
    IActionScheduler Create(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeout );

    /// <summary>
    /// Creates scheduler with defined action, condition and timeout immediately
    /// </summary>
    IActionScheduler Create(Action action, Func<bool> condition, TimeSpan? timeout);
}
