/*
 * Base for handler registrations that store the recipient in a WeakReference and expose whether it
 * is alive and what its target is. The filter and priority are fixed at construction, and
 * subclasses supply the delegate through Operation.
 */
using System.Runtime.CompilerServices;
using QuadeTra.LiveStats.Messaging;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

internal abstract class WeakAction : IWeakAction
{
    private readonly WeakReference _reference;

    public abstract Delegate? Operation { get; }

    public Func<object, bool> Filter { get; }

    public bool IsAlive => _reference.IsAlive;

    public object? Target => _reference.Target;

    public int Priority { get; }

    protected WeakAction(object target, Func<object, bool> filter, int priority)
    {
        Filter = filter;
        Priority = priority;
        _reference = new WeakReference(target);
    }
}
