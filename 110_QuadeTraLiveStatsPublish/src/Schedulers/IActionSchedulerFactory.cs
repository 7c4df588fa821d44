/*
 * Creates schedulers for an action, with or without an initial delay, gated by a condition and an
 * optional timeout.
 */
namespace QuadeTra.LiveStats.Publish.Schedulers;

using System;

public interface IActionSchedulerFactory
{
    IActionScheduler Create(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeout);
    IActionScheduler Create(Action action, Func<bool> condition, TimeSpan? timeout);
}
