/*
 * Races a task against a delay and returns the task's result, or throws TimeoutException if the
 * delay finishes first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Core.Extensions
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

            // Losing the race does not stop the task; cancelling the optional source is the only
            // signal sent to it.
            cancellationTokenSource?.Cancel();
            throw new TimeoutException();
        }
    }
}
