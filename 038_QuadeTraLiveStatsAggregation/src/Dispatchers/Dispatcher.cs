using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Aggregation.Dispatchers
{
    public sealed class Dispatcher : DispatcherBase<IWeakActionSynchronous>
    {
        public const int DefaultPriority = 0;
        /// <summary>
        /// Handlers registered without a priority get 0, so any handler registered with a positive
        /// priority runs before them.
        /// </summary>
        public Dispatcher()
        {
            // Priority does not apply to this class as the delegate invocation is blocking and needs to respect the outbound event ordering. 
            // Handlers with a value greater than 0 are still invoked first. 
            ImplicitPriority = DefaultPriority;
        }
        public void Register<TEvent>(object recipient, Action<TEvent> action)
        {
            Register(recipient, action, message => true);
        }

        /// <summary>
        /// Weak dispatchers do not respect this priority and therefore are now defunct. 
        /// However, this sort of dispatcher should no longer be used. 
        /// </summary>
        internal void Register<TEvent>(object recipient, Action<TEvent> action, int priority)
        {
            Register(recipient, action, message => true, priority);
        }

        public void Register<TEvent>(object recipient, Action<TEvent> action, Func<TEvent, bool> filter)
        {
            //register
            var weakAction = new WeakActionSynchronous<TEvent>(recipient, filter, action, ImplicitPriority);
            WeakActionsDictionary.Add<TEvent>(weakAction);
        }

        internal void Register<TEvent>(object recipient, Action<TEvent> action, Func<TEvent, bool> filter, int priority)
        {
            //register
            var weakAction = new WeakActionSynchronous<TEvent>(recipient, filter, action, priority);
            WeakActionsDictionary.Add<TEvent>(weakAction);
        }

        public void Unregister(object recipient)
        {
            WeakActionsDictionary.RemoveRecipient(recipient);
        }

        public void Unregister<TEvent>(object recipient, Action<TEvent> action)
        {
            WeakActionsDictionary.RemoveRecipientCallback<TEvent>(recipient, action);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public void Send<TEvent>(object sender, IEnumerable<TEvent> messages)
        {
            foreach (var message in messages)
                Send(sender, message);
        }

        public void Send<TEvent>(object sender, TEvent message)
        {
            var messageTypeFullName = message.GetType();
            Logger.Debug("Sender: {0}, Message: {1}", sender, message);
            // Handlers registered for the message's type and for its supertypes are gathered
            // together, then ordered by descending priority.
            var weakActions = GetSuperTypes(messageTypeFullName)
                .Aggregate(Enumerable.Empty<IWeakActionSynchronous>(), (accumulator, type) => accumulator.Concat(WeakActionsDictionary.GetValue(type)))
                .OrderByDescending(action => action.Priority);


            foreach (var action in weakActions)
            {
                // ReSharper disable once PossibleInvalidCastExceptionInForeachLoop
                if (!ShouldBeExecuted(action, message))
                {
                    action.Execute(message);
                }
            }
        }
    }
}
