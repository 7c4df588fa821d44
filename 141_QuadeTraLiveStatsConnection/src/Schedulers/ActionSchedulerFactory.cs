/*
 * Builds ActionScheduler instances, either with an initial delay or with only the condition wait.
 * Each returned scheduler is already running.
 */
using System;

namespace QuadeTra.LiveStats.Connection.Schedulers;

public sealed class ActionSchedulerFactory : IActionSchedulerFactory
{
    public IActionScheduler Create(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeout) => 
        new ActionScheduler(action, initAfter, condition, timeout);

    public IActionScheduler Create(Action action, Func<bool> condition, TimeSpan? timeout) =>
        new ActionScheduler(action, condition, timeout);
}
