/*
 * Implements the factory interface by handing each call to IntervalAction, so code that depends on
 * the interface gets schedules without calling the static helpers. The Create overloads return an
 * instance that does nothing until Start or StartImmediate is called on it. The StartNew overloads
 * return one already running, whose first action comes after one interval. The StartNewImmediate
 * overloads run the action at once and then after every interval. Plain TimeSpan arguments become
 * a function that returns the same value each time.
 */
using System;
using System.Threading;

namespace QuadeTra.LiveStats.Utils.Scheduling
{
    public class IntervalActionFactory : IIntervalActionFactory
    {
        /// <summary>
        /// Returns an idle instance, so the caller must start it.
        /// </summary>
        public IIntervalAction Create(TimeSpan interval, Action action)
        {
            return new IntervalAction(interval, action);
        }

        public IIntervalAction Create(TimeSpan interval, Action<CancellationToken> action)
        {
            return new IntervalAction(interval, action);
        }

        public IIntervalAction Create(Func<TimeSpan> interval, Action action)
        {
            return new IntervalAction(interval, action);
        }

        public IIntervalAction Create(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            return new IntervalAction(interval, action);
        }

        /// <summary>
        /// One interval passes before the action first runs.
        /// </summary>
        public IIntervalAction StartNew(TimeSpan interval, Action action)
        {
            return IntervalAction.StartNew(interval, action);
        }

        public IIntervalAction StartNew(TimeSpan interval, Action<CancellationToken> action)
        {
            return IntervalAction.StartNew(interval, action);
        }

        public IIntervalAction StartNew(Func<TimeSpan> interval, Action action)
        {
            return IntervalAction.StartNew(interval, action);
        }

        public IIntervalAction StartNew(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            return IntervalAction.StartNew(interval, action);
        }

        public IIntervalAction StartNewImmediate(TimeSpan interval, Action action)
        {
            return IntervalAction.StartNewImmediate(interval, action);
        }

        public IIntervalAction StartNewImmediate(TimeSpan interval, Action<CancellationToken> action)
        {
            return IntervalAction.StartNewImmediate(interval, action);
        }

        public IIntervalAction StartNewImmediate(Func<TimeSpan> interval, Action action)
        {
            return IntervalAction.StartNewImmediate(interval, action);
        }

        public IIntervalAction StartNewImmediate(Func<TimeSpan> interval, Action<CancellationToken> action)
        {
            return IntervalAction.StartNewImmediate(interval, action);
        }
    }
}
