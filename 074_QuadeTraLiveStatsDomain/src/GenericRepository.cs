/*
 * Loads and saves event-sourced aggregates through an event store. Get builds a fresh aggregate
 * and replays every event stored under the id. Store writes only the aggregate's pending
 * transaction events and then clears them, so a later Store does not write them again. The array
 * overload merges the pending events of several aggregates that share one id into a single store
 * call, in array order.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain
{
    public class GenericRepository : IRepository
    {
        private readonly IEventStore eventStore;

        public GenericRepository(IEventStore eventStore)
        {
            this.eventStore = eventStore;
        }

        public TAggregate Get<TAggregate>(string id) where TAggregate : AggregateRoot, new()
        {
            var events = eventStore.Load(id);
            var aggregate = new TAggregate();
            aggregate.Replay(id, events);
            return aggregate;
        }

        public void Store(AggregateRoot aggregate)
        {
            Guard.ArgumentNotNull(aggregate, "aggregate");

            var transactionEvents = aggregate.TransactionEvents;
            // With nothing pending, the store is not called and nothing is cleared.
            if (transactionEvents.Length == 0)
                return;

            eventStore.Store(aggregate.Id, transactionEvents);
            aggregate.ClearTransactionEvents();
        }

        public void Store(AggregateRoot[] aggregates)
        {
            Guard.ArgumentNotEmpty(aggregates, "aggregates");

            var id = aggregates[0].Id;
            var list = new List<Event>();

            foreach (var aggregate in aggregates)
            {
                // An id that differs from the first one throws before anything is written.
                if (aggregate.Id != id)
                {
                    throw new ArgumentException("All aggregates must have same ID.", "aggregates");
                }

                list.AddRange(aggregate.TransactionEvents);
            }

            if (list.Count == 0)
                return;

            eventStore.Store(id, list.ToArray());

            // Pending events are cleared only after the store call returns, so if it throws they
            // stay pending.
            foreach (var aggregate in aggregates)
            {
                aggregate.ClearTransactionEvents();
            }
        }

        public void Reset()
        {
            //needless
        }
    }
}
