/*
 * Stores handler registrations in a concurrent dictionary keyed by message type. Each value is a
 * set that is replaced, never edited in place. Add and both removal methods build new sets, so
 * arrays taken by GetValue and sets read by other threads do not change under them.
 */
using System.Collections.Concurrent;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers;

public sealed class WeakActionsCollection<TAction> where TAction : IWeakAction
{
    private readonly ConcurrentDictionary<Type, ISet<TAction>> _dictionary = new();

    /// <summary>
    /// Keys by TMessage, not by the message's runtime type. Each registration is a new object, so
    /// registering the same delegate twice keeps two entries.
    /// </summary>
    public void Add<TMessage>(TAction action) =>
        _dictionary
            .AddOrUpdate(typeof(TMessage),
                _ => new HashSet<TAction> { action },
                (_, l) => new HashSet<TAction>(l.Append(action)));

    public IEnumerable<TAction> GetValue(Type typeToFind) => _dictionary.TryGetValue(typeToFind, out var list)
        ? list.ToArray()
        : Enumerable.Empty<TAction>();

    public void RemoveRecipient([NotNull] object recipient)
    {
        foreach (var kv in _dictionary)
        {
            lock (kv.Value)
            {
                // Recipients are matched by reference. Sets left empty stay under their key.
                var weakActions = kv.Value.Where(wa => wa != null && wa.Target == recipient).ToArray();
                _dictionary[kv.Key] = new HashSet<TAction>(kv.Value.Except(weakActions));
            }
        }
    }

    public void RemoveRecipientCallback<TMessage>(object recipient, Delegate callback)
    {
        var keysToRemove = new List<Type>();

        var type = typeof(TMessage);
        if (_dictionary.TryGetValue(type, out var dictionaryValue))
        {
            lock (dictionaryValue)
            {
                // If the same recipient and callback were registered more than once,
                // SingleOrDefault throws InvalidOperationException.
                var weakAction = dictionaryValue.Select(wa => wa)
                    .SingleOrDefault(item => item != null && item.Target == recipient && item.Operation == callback);
                ISet<TAction> remaining = dictionaryValue;
                if (weakAction != null)
                {
                    // Replaces the set instead of editing it in place, like Add and RemoveRecipient.
                    remaining = new HashSet<TAction>(dictionaryValue.Except(new[] { weakAction }));
                    _dictionary[type] = remaining;
                }

                // An empty set drops its key, whether it was just emptied or was already empty.
                if (!remaining.Any())
                {
                    keysToRemove.Add(type);
                }
            }
        }

        foreach (var key in keysToRemove)
        {
            _dictionary.TryRemove(key, out _);
        }
    }

    public void Clear() => _dictionary.Clear();
}
