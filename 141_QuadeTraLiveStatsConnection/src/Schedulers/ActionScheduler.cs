/*
 * Runs an action once on a thread-pool task, started as soon as the instance is constructed. The
 * task first waits an optional delay and then polls the condition every 30 seconds until it holds.
 * Cancel, or the optional timeout, cancels both waits, so the action is then not run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Connection.Schedulers
{
    public sealed class ActionScheduler : IActionScheduler
    {
        private readonly Task _task;
        private readonly CancellationTokenSource _cts;

        public ActionScheduler(Action action, TimeSpan initAfter, Func<bool> condition, TimeSpan? timeoutAfter)
        : this(action, condition, initAfter, timeoutAfter)
        {
        }

        /// <summary>
        /// Passing default for the nullable delay gives null, so the task skips the initial wait.
        /// </summary>
        public ActionScheduler(Action action, Func<bool> condition, TimeSpan? timeoutAfter)
        : this(action, condition, default, timeoutAfter)
        {
        }

        private ActionScheduler(Action action, Func<bool> condition, TimeSpan? initAfter, TimeSpan? timeoutAfter)
        {
            _cts = new CancellationTokenSource();

            if (timeoutAfter.HasValue)
                _cts.CancelAfter(timeoutAfter.Value);

            _task = Task.Run(async () =>
            {
                if (initAfter.HasValue)
                    await Task.Delay(initAfter.Value, _cts.Token);
                
                // The condition is tested before any polling wait, so an already true condition
                // runs the action straight after the initial delay.
                while (!condition())
                    await Task.Delay(TimeSpan.FromSeconds(30), _cts.Token);

                action();
            });
        }

        public void Cancel() => _cts.Cancel();
    }
}
