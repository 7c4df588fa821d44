/*
 * Runs a callback repeatedly on one long-running task, pausing between runs for whatever the
 * interval function returns at that moment, so the gap can change while it runs. The static
 * StartNew helpers build and start in one call, while the constructors leave the instance idle
 * until Start or StartImmediate. Start creates a cancellation source and the loop task under
 * syncRoot. Cancel and Dispose signal that source, which wakes the wait early and ends the loop.
 * An instance runs at most once: after it has been started, cancelled or disposed, Start throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Utils.Scheduling
{
    public sealed class IntervalAction : IIntervalAction, IDisposable
    {
        private static readonly ILogger Logger = Logging.LoggerManager.GetLogger<IntervalAction>();

        /// <summary>
        /// Called again before every wait, and once more by the parameterless Dispose to size its
        /// timeout, so a changing result alters the pacing of later cycles.
        /// </summary>
        private readonly Func<TimeSpan> interval;
        /// <summary>
        /// Receives the loop's token so a long callback can stop early; the plain Action overloads
        /// wrap their callback in a lambda that ignores it.
        /// </summary>
        private readonly Action<CancellationToken> action;
        public static IntervalAction StartNew(TimeSpan interval, Action action)
        {
            return StartNew(() => interval, ct => action());
        }

        public static IntervalAction StartNew(TimeSpan interval, Action<CancellationToken> action)
        {
            return StartNew(() => interval, action);
        }

        public static IntervalAction StartNew(Func<TimeSpan> interval, Action action)
        {
            return StartNew(interval, ct => action());
        }

        public static IntervalAction StartNew(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            var intervalInvoker = new IntervalAction(interval, action);
            intervalInvoker.Start();
            return intervalInvoker;
        }

        /// <summary>
        /// Unlike StartNew, the action first runs at once and then after every interval.
        /// </summary>
        public static IntervalAction StartNewImmediate(TimeSpan interval, Action action)
        {
            return StartNewImmediate(() => interval, ct => action());
        }

        public static IntervalAction StartNewImmediate(Func<TimeSpan> interval, Action action)
        {
            return StartNewImmediate(interval, ct => action());
        }

        public static IntervalAction StartNewImmediate(TimeSpan interval, Action<CancellationToken> action)
        {
            return StartNewImmediate(() => interval, action);
        }

        public static IntervalAction StartNewImmediate(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            var intervalInvoker = new IntervalAction(interval, action);
            intervalInvoker.StartImmediate();
            return intervalInvoker;
        }

        public IntervalAction(TimeSpan interval, Action action) : this(() => interval, action)
        {
        }

        public IntervalAction(TimeSpan interval, Action<CancellationToken> action) : this(() => interval, action)
        {
        }

        public IntervalAction(Func<TimeSpan> interval, Action action) : this(interval, ct => action())
        {
        }

        #region Fields

        private CancellationTokenSource cancellationTokenSource;
        private Task intervalTask;
        private bool isDisposed;
        private readonly object syncRoot = new object();

        #endregion Fields

        public IntervalAction(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            this.interval = interval;
            this.action = action;
        }

        public void Start()
        {
            Start(false);
        }

        public void StartImmediate()
        {
            Start(true);
        }

        #region IDisposable

        public void Dispose()
        {
            // Waits one second longer than the current interval, e.g. a 5 s interval gives a 6 s
            // timeout.
            this.Dispose(this.interval().Add(TimeSpan.FromSeconds(1.0)));
        }

        public void Dispose(TimeSpan timeout)
        {
            // The unlocked check skips the lock in the common case, and the check repeated inside
            // the lock stops two threads from both disposing.
            if (isDisposed)
            {
                return;
            }

            lock (syncRoot)
            {
                if (isDisposed)
                {
                    return;
                }
                // Set first, so later Dispose calls return at once and Start or Cancel throw
                // ObjectDisposedException even if the steps below fail.
                isDisposed = true;

                try
                {
                    // Never started, so there is no task or token source to release.
                    if (intervalTask == null)
                    {
                        return;
                    }

                    cancellationTokenSource.Cancel();
                    // The token source is disposed only once the task has ended, so the loop never
                    // reads a disposed source; on timeout only the references are dropped.
                    if (!intervalTask.Wait(timeout))
                    {
                        Logger.Error($"Timeout {timeout} while waiting for interval task to cancel in dispose.");
                    }
                    else
                    {
                        cancellationTokenSource.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Exception while disposing.");
                }
                finally
                {
                    intervalTask = null;
                    cancellationTokenSource = null;
                }
            }
        }

        #endregion IDisposable

        private void Start(bool scheduleActionImmediately)
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }

            if (intervalTask != null)
            {
                throw new InvalidOperationException("Already started.");
            }

            lock (syncRoot)
            {
                if (isDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                if (intervalTask != null)
                {
                    throw new InvalidOperationException("Already started.");
                }
                cancellationTokenSource = new CancellationTokenSource();
                // LongRunning asks for a dedicated thread, since this loop spends most of its life
                // blocked in WaitOne.
                intervalTask = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            CancellationToken cancellationToken = cancellationTokenSource.Token;
                            if (!scheduleActionImmediately)
                            {
                                // Cancellation during this first wait skips the loop entirely, so
                                // the action never runs.
                                cancellationToken.WaitHandle.WaitOne(interval());
                            }

                            while (!cancellationToken.IsCancellationRequested)
                            {
                                try
                                {
                                    action(cancellationToken);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error(ex, "Unhandled exception caught in IntervalAction action callback.");
                                }
                                // The pause starts after the action ends, so starts are spaced
                                // interval plus run time apart, e.g. 10 s plus a 2 s run gives 12
                                // s.
                                cancellationToken.WaitHandle.WaitOne(interval());
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached if the interval function throws; the loop then ends for good
                            // and the task completes without faulting.
                            Logger.Error(ex, "Unhandled exception caught in IntervalAction.");
                        }
                    }
                    , TaskCreationOptions.LongRunning);
            }
        }
        /// <summary>
        /// Only signals the loop and does not wait for it, so Dispose is still needed; a second
        /// Cancel does nothing.
        /// </summary>
        public void Cancel()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            if (intervalTask == null)
            {
                throw new InvalidOperationException("Not yet started.");
            }

            lock (syncRoot)
            {
                if (isDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                if (intervalTask == null)
                {
                    throw new InvalidOperationException("Not yet started.");
                }

                if (!cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Cancel();
                }
            }
        }
    }
}
