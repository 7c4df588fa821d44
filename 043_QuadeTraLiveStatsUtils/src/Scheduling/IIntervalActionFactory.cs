/*
 * Builds IIntervalAction instances from an interval and an action. The interval is either a fixed
 * TimeSpan or a Func<TimeSpan>, and the action either takes no arguments or receives a
 * CancellationToken. Each of the three groups, Create, StartNew and StartNewImmediate, offers
 * those same four combinations and returns an IIntervalAction, which exposes Start, StartImmediate
 * and Cancel.
 */
using System;
using System.Threading;

namespace QuadeTra.LiveStats.Utils.Scheduling
{
    public interface IIntervalActionFactory
    {
        IIntervalAction Create(TimeSpan interval, Action action);
        IIntervalAction Create(TimeSpan interval, Action<CancellationToken> action);
        IIntervalAction Create(Func<TimeSpan> interval, Action action);
        IIntervalAction Create(Func<TimeSpan> interval, Action<CancellationToken> action);

        IIntervalAction StartNew(TimeSpan interval, Action action);
        IIntervalAction StartNew(TimeSpan interval, Action<CancellationToken> action);
        IIntervalAction StartNew(Func<TimeSpan> interval, Action action);
        IIntervalAction StartNew(Func<TimeSpan> interval, Action<CancellationToken> action);

        IIntervalAction StartNewImmediate(TimeSpan interval, Action action);
        IIntervalAction StartNewImmediate(TimeSpan interval, Action<CancellationToken> action);
        IIntervalAction StartNewImmediate(Func<TimeSpan> interval, Action action);
        IIntervalAction StartNewImmediate(Func<TimeSpan> interval, Action<CancellationToken> action);
    }
}
