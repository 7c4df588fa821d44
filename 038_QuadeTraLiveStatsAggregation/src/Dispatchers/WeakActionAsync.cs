/*
 * Wraps an asynchronous typed handler. The typed filter is adapted to object by a cast to T, and
 * Execute casts the message and then awaits the handler only while the recipient is alive. A
 * message that is not a T throws InvalidCastException.
 */
using QuadeTra.LiveStats.Messaging;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

internal sealed class WeakActionAsync<T> : WeakAction, IWeakActionAsync
{
    private Func<T, Task> weakAction { get; }

    public WeakActionAsync(object target, Func<T, bool> filter, Func<T, Task> action, int priority)
        : base(target, x => filter((T)x), priority) => weakAction = action;

    public async Task Execute(object obj)
    {
        var message = (T) obj;
        if (IsAlive)
        {
            await weakAction.Invoke(message);
        }
    }

    public override Delegate Operation => weakAction;
}
