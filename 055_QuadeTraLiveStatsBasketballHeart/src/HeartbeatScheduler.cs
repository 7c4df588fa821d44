/*
 * Runs an action once after a delay unless it is cancelled first. Because the continuation uses
 * the same token, cancelling during the delay stops the action from running at all.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public class HeartbeatScheduler : IHeartbeatScheduler
    {
        private readonly CancellationTokenSource _cts;

        public HeartbeatScheduler(Action action, TimeSpan startAfter)
        {
            _cts = new CancellationTokenSource();
            Task.Delay(startAfter, _cts.Token).ContinueWith(t => action(), _cts.Token);
        }

        public void Cancel()
        {
            _cts.Cancel();
        }

        public void Dispose()
        {
            _cts?.Dispose();
        }
    }
}
