/*
 * Synchronous counterpart of the async wrapper. The filter is adapted by a cast to T, and Execute
 * casts the message and then calls the handler only while the recipient is alive. Operation
 * exposes the handler so it can be matched when removed.
 */
using QuadeTra.LiveStats.Messaging;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

internal sealed class WeakActionSynchronous<T> : WeakAction, IWeakActionSynchronous
{
    private Action<T> weakAction { get; }

    public WeakActionSynchronous(object target, Func<T, bool> filter, Action<T> action, int priority)
        : base(target, x => filter((T)x), priority) => weakAction = action;


    public void Execute(object obj)
    {
        var message = (T) obj;
        if (IsAlive)
        {
            weakAction.Invoke(message);
        }
    }

    public override Delegate Operation => weakAction;
}
