/*
 * Describes a handler registration: its delegate, its filter, whether its weakly held target is
 * still alive, and its priority.
 */
namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public interface IWeakAction
{
    Delegate? Operation { get; }

    Func<object, bool> Filter { get; }

    bool IsAlive { get; }

    object? Target { get; }

    int Priority { get; }
}
