/*
 * Base for aggregates with string ids that records every event sent through its own dispatcher as
 * a pending transaction event. Replay sets the id and sends each stored event through the
 * dispatcher between two overridable hooks. It clears the pending list before and after, so
 * rehydrated events are not left as new changes.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Domain
{
    public abstract class AggregateRoot : EntityBase<string>
    {
        /// <summary>
        /// ToArray returns a new array each call, so callers cannot alter the pending list through
        /// it.
        /// </summary>
        public DataContracts.Events.Event[] TransactionEvents { get { return events.ToArray(); } }
        protected EventDispatcher EventDispatcher { get; private set; }
        private readonly List<DataContracts.Events.Event> events = new List<DataContracts.Events.Event>();
        protected AggregateRoot(string id) : base(id)
        {
            EventDispatcher = new EventDispatcher();
            EventDispatcher.OnEveryEvent(@event => { events.Add(@event); });
        }

        public void Replay(string id, IEnumerable<DataContracts.Events.Event> rehydratingEvents)
        {
            Id = id;
            ClearTransactionEvents();
            try
            {
                InitializeRehydration();
                foreach (var rehydratingEvent in rehydratingEvents)
                {
                    EventDispatcher.Send(this, rehydratingEvent);
                }

                FinalizeRehydration();
            }
            finally
            {
                // Runs even when a handler or hook throws, so a failed replay leaves no pending
                // events behind.
                ClearTransactionEvents();
            }
        }

        protected virtual void InitializeRehydration()
        {
        }

        protected virtual void FinalizeRehydration()
        {
        }

        public void ClearTransactionEvents()
        {
            events.Clear();
        }
    }
}
