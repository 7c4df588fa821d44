/*
 * Awaits a task against a timer: the task's own result or exception comes back if it finishes
 * first, otherwise the optional token source is cancelled and a TimeoutException is thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Core
{
    public static class AsyncExtensions
    {
        public static async Task<T> TimeoutAfter<T>(this Task<T> task, TimeSpan timeout, CancellationTokenSource cancellationTokenSource = null)
        {
            var completedTask = await Task.WhenAny(task, Task.Delay(timeout));
            if (task == completedTask)
            {
                return await task;
            }

            cancellationTokenSource?.Cancel();
            throw new TimeoutException();
        }
    }
}
