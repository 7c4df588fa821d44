/*
 * Routes domain events to handlers registered under an exact event type, holding each recipient
 * through a weak reference. Send looks up handlers by the message's runtime type, runs those whose
 * recipient is alive and whose filter accepts the message, then calls the single every-event
 * callback. Handlers live in a concurrent dictionary of sets keyed by type. Send works on a copy
 * of the set, so registrations or removals made while sending do not change that pass.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain;

public sealed class EventDispatcher
{
    private readonly WeakActionsCollection _weakActionsDictionary = new();
    /// <summary>
    /// Only one callback is held; each OnEveryEvent call replaces the previous one.
    /// </summary>
    private Action<Event>? _onEveryEventCallback;

    public void Register<TEvent>(object recipient, Action<TEvent> action) where TEvent : Event
    {
        // The default filter accepts every event of the type.
        Register(recipient, action, _ => true);
    }

    public void Register<TEvent>(object recipient, Action<TEvent> action, Func<TEvent, bool> filter) where TEvent : Event
    {
        // The recipient is held weakly; an action that is an instance method of the recipient is
        // kept as its method only, so it does not hold the recipient either.
        WeakAction<TEvent> weakAction = new(recipient, action, filter);
        // Each call creates a new WeakAction, so registering the same recipient and action twice
        // makes it run twice.
        _weakActionsDictionary.Add(weakAction);
    }

    public void Unregister(object recipient)
    {
        _weakActionsDictionary.RemoveRecipient(recipient);
    }

    public void Unregister<TEvent>(object recipient, Action<TEvent> action) where TEvent : Event
    {
        _weakActionsDictionary.RemoveRecipientCallback(recipient, action);
    }

    public void Send<TEvent>(object sender, IEnumerable<TEvent> messages) where TEvent : Event
    {
        foreach (var msg in messages)
        {
            Send(sender, msg);
        }
    }

    public void Send<TEvent>(object sender, TEvent message) where TEvent : Event
    {
        Guard.ArgumentNotNull(message, nameof(message));

        var messageType = message.GetType();
        // The lookup uses the runtime type, not TEvent. Send<Event> with a concrete event reaches
        // handlers registered for that concrete type, and a registration under a base type does
        // not match derived events.
        var weakActions = _weakActionsDictionary.GetValue(messageType).ToList();
        foreach (var wa in weakActions)
        {
            // Handlers whose recipient has been collected are skipped here but stay in the set.
            if (wa.IsAlive && wa.Target != null && wa.Filter(message))
            {
                wa.Execute(message);
            }
        }

        // Runs after the typed handlers, even when none matched; aggregates use it to record every
        // sent event.
        _onEveryEventCallback?.Invoke(message);
    }

    public void OnEveryEvent(Action<Event> action)
    {
        _onEveryEventCallback = action;
    }

    public void Dispose()
    {
        // Removes all typed registrations, but the every-event callback is kept.
        _weakActionsDictionary.Clear();
    }

    private class WeakActionsCollection
    {
        private readonly ConcurrentDictionary<Type, ISet<WeakAction>> _dictionary = new();

        public void Add<TMessage>(WeakAction<TMessage> action)
        {
            // An update builds a new set from the old one plus the action rather than changing the
            // old set.
            _dictionary.AddOrUpdate(
                typeof(TMessage),
                _ => new HashSet<WeakAction>
                {
                    action
                },
                (_, l) =>
                    new HashSet<WeakAction>(l.Union(
                    [
                        action
                    ]))
            );
        }

        public IEnumerable<WeakAction> GetValue(Type typeToFind)
        {
            if (_dictionary.TryGetValue(typeToFind, out var value))
            {
                // Returns an array copy so callers can enumerate it while the stored set changes.
                return value.Select(wa => wa).ToArray();
            }

            return [];
        }

        public void RemoveRecipient(object recipient)
        {
            foreach (var item in _dictionary)
            {
                lock (item.Value)
                {
                    // Recipients are matched by reference; collected entries have a null Target
                    // and never match.
                    var walst = item.Value.Where(wa => (wa != null) && (wa.Target == recipient)).ToArray();
                    // The type's set is replaced with a new one holding the remaining entries.
                    _dictionary[item.Key] = new HashSet<WeakAction>(item.Value.Except(walst)); ;
                }
            }
        }

        public void RemoveRecipientCallback<TMessage>(object recipient, Action<TMessage> callback)
        {
            List<Type> typesToRemove = [];

            Type key = typeof(TMessage);

            if (_dictionary.TryGetValue(key, out var value))
            {
                lock (value)
                {
                    // Every entry under typeof(TMessage) was added as a WeakAction<TMessage>, so
                    // the cast holds. SingleOrDefault throws if the same recipient and callback
                    // were registered more than once.
                    var toRemove = value.Select(wa => (WeakAction<TMessage>)wa)
                        .SingleOrDefault(item =>
                            item != null &&
                            (item.Target == recipient) &&
                            (item.Action == callback));

                    if (toRemove != null)
                    {
                        value.Remove(toRemove);
                    }

                    // A type left with no handlers is removed from the dictionary.
                    if (value.Count <= 0)
                    {
                        typesToRemove.Add(key);
                    }
                }
            }

            foreach (var t in typesToRemove)
            {
                _dictionary.TryRemove(t, out _);
            }
        }

        public void Clear()
        {
            _dictionary.Clear();
        }
    }

    private abstract class WeakAction
    {
        /// <summary>
        /// A weak reference, so the recipient can be collected while still registered.
        /// </summary>
        private readonly WeakReference _reference;

        public abstract void Execute(object parameter);

        public Func<object, bool> Filter { get; }

        public bool IsAlive => _reference.IsAlive;
        public object? Target => _reference.Target;

        protected WeakAction(object target, Func<object, bool> filter)
        {
            // The typed filter is wrapped to take object, so the base class can hold filters of
            // any event type.
            Filter = filter;
            _reference = new WeakReference(target);
        }
    }

    private sealed class WeakAction<T> : WeakAction
    {
        private readonly Action<T>? _action;
        private readonly System.Reflection.MethodInfo? _method;

        /// <summary>
        /// For a method-only entry, a delegate bound to the current target is rebuilt on each
        /// access.
        /// </summary>
        public Action<T> Action => _action ?? (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), Target!, _method!);

        public WeakAction(object target, Action<T> action, Func<T, bool> filter)
            : base(target, x => filter((T)x))
        {
            // A delegate holding a single method of the recipient itself is kept as its MethodInfo
            // only. Any other delegate is kept as is, and if it captures the recipient, it keeps
            // the recipient alive.
            if (ReferenceEquals(action.Target, target) && action.GetInvocationList().Length == 1)
            {
                _method = action.Method;
            }
            else
            {
                _action = action;
            }
        }

        public override void Execute(object? obj)
        {
            var typedObj = (T)obj!;
            // The target is read once into a local, which keeps it alive while the handler runs.
            var target = Target;
            if (!IsAlive || target == null)
            {
                return;
            }

            (_action ?? (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), target, _method!))(typedObj);
        }
    }
}
