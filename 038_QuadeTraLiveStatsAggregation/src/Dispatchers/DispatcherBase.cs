/*
 * Supplies the parts that dispatchers share. Each instance has its own handler storage and
 * implicit priority. All instances share a static cache of super-type sets, and a check decides
 * whether a handler is skipped.
 */
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public abstract class DispatcherBase<TWeakAction> where TWeakAction : IWeakAction
{
    /// <summary>
    /// Default super-types data structure
    /// </summary>
    private static readonly Dictionary<Type, IReadOnlySet<Type>> _superTypes = new();

    /// <summary>
    /// Object for locking the super-types for thread safety
    /// </summary>
    private static readonly object _superTypesLock = new();

    /// <summary>
    /// Static, so one lock serves every dispatcher of the same TWeakAction when ImplicitPriority is
    /// set.
    /// </summary>
    private static readonly object _defaultPriorityLock = new();

    protected static readonly ILogger Logger = LoggerManager.GetLogger<DispatcherBase<TWeakAction>>();

    protected int ImplicitPriority { get; set; }

    protected WeakActionsCollection<TWeakAction> WeakActionsDictionary { get; } = new();

    public void SetDefaultPriority(int newDefaultPriority)
    {
        lock (_defaultPriorityLock)
        {
            ImplicitPriority = newDefaultPriority;
        }
    }

    public void Dispose() => WeakActionsDictionary.Clear();

    /// <summary>
    /// Results are cached with no eviction, under a lock because Dictionary is not thread-safe. A
    /// null type gives an empty sequence.
    /// </summary>
    protected static IEnumerable<Type> GetSuperTypes(Type? baseType)
    {
        if (baseType == null)
        {
            return Enumerable.Empty<Type>();
        }

        lock (_superTypesLock)
        {
            if (_superTypes.TryGetValue(baseType, out var set))
            {
                return set;
            }
            
            var superTypes = baseType.FindSuperTypes();
            _superTypes.Add(baseType, superTypes);
            return superTypes;
        }
    }

    /// <summary>
    /// Returns true when the action is to be skipped: its reference is dead, its target is null, or
    /// the filter rejects the message. The filter runs only when the first two checks pass.
    /// </summary>
    protected bool ShouldBeExecuted<TAction, TEvent>(TAction weakAction, TEvent message)
        where TAction : IWeakAction =>
        !weakAction.IsAlive || weakAction.Target == null || !weakAction.Filter(message!);
}
