/*
 * Runs an action once on a thread-pool task after an optional delay, and only after a condition
 * holds, re-checking the condition every 30 seconds. A single CancellationTokenSource serves both
 * Cancel and the optional timeout.
 */
namespace QuadeTra.LiveStats.Publish.Schedulers;

using System;
using System.Threading;
using System.Threading.Tasks;

public sealed class ActionScheduler : IActionScheduler
{
    private readonly Task _task;
    private readonly CancellationTokenSource _cts;

    public ActionScheduler(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeoutAfter)
        : this(action, condition, initAfter, timeoutAfter)
    {
    }

    public ActionScheduler(Action action, Func<bool> condition, TimeSpan? timeoutAfter)
        : this(action, condition, null, timeoutAfter)
    {
    }

    private ActionScheduler(Action action, Func<bool> condition, TimeSpan? initAfter, TimeSpan? timeoutAfter)
    {
        _cts = new CancellationTokenSource();
        if (timeoutAfter != null)
        {
            _cts.CancelAfter(timeoutAfter.Value);
        }

        _task = Task.Run(
            async () =>
            {
                if (initAfter.HasValue)
                {
                    // A cancellation or timeout during either delay ends the task with an
                    // exception, and the action never runs.
                    await Task.Delay(initAfter.Value, _cts.Token);
                }

                var isConditionAllowed = condition();
                while (!isConditionAllowed)
                {
                    await Task.Delay(TimeSpan.FromSeconds(30), _cts.Token);
                    isConditionAllowed = condition();
                }

                // The token is not checked once the condition passes, so cancelling from this
                // point on does not stop the action.
                action();
            }
        );
    }

    public void Cancel()
    {
        _cts.Cancel();
    }
}
