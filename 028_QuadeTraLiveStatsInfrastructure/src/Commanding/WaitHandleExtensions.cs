using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    public static class WaitHandleExtensions
    {
        /// <summary>
        /// Waits for the handle without blocking a thread; true when it was set, false when the
        /// timeout passed first.
        /// </summary>
        public static Task<bool> WaitOneAsync(this WaitHandle waitHandle, TimeSpan timeout)
        {
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var registration = ThreadPool.RegisterWaitForSingleObject(
                waitHandle, (_, timedOut) => completion.TrySetResult(!timedOut), null, timeout, true);
            completion.Task.ContinueWith(_ => registration.Unregister(null), TaskScheduler.Default);
            return completion.Task;
        }
    }
}
