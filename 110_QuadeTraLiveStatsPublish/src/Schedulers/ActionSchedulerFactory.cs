/*
 * Builds ActionScheduler instances: the first overload waits initAfter before polling the
 * condition, and the second polls at once; a null timeout means no automatic cancellation.
 */
using System;

namespace QuadeTra.LiveStats.Publish.Schedulers;

public sealed class ActionSchedulerFactory : IActionSchedulerFactory
{
    public IActionScheduler Create(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeout)
    {
        return new ActionScheduler(action, initAfter, condition, timeout);
    }

    public IActionScheduler Create(Action action, Func<bool> condition, TimeSpan? timeout)
    {
        return new ActionScheduler(action, condition, timeout);
    }
}
