/*
 * Gathers the events raised during one command batch. Each queued batch is appended to a list the
 * caller drains and also sent to a private aggregate for the fixture. On Commit, the repository
 * stores that aggregate if it has transaction events. Construction makes the instance the thread's
 * current unit, and Dispose clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.GameServer.ProcessManagers
{
    public class UnitOfWork : IDisposable
    {
        /// <summary>
        /// ThreadStatic gives each thread its own current unit. Constructing a unit overwrites any
        /// existing one, and Dispose sets it to null regardless.
        /// </summary>
        [ThreadStatic]
        private static UnitOfWork current;

        private readonly FakeAggregate fakeAggregate;
        private readonly IRepository repository;

        private readonly List<Event> latestEvents = new List<Event>();

        public UnitOfWork(IRepository repository, string fixtureId)
        {
            this.repository = repository;
            current = this;
            fakeAggregate = new FakeAggregate(fixtureId);
        }

        public bool IsCommitting { get; private set; }

        public static UnitOfWork Current => current;

        public void QueueEvents(Event[] events)
        {
            latestEvents.AddRange(events);
            fakeAggregate.QueueEvents(events);
        }

        public void Commit()
        {
            // IsCommitting is true only while Store runs.
            IsCommitting = true;
            if (fakeAggregate.TransactionEvents.Any())
                repository.Store(fakeAggregate);
            IsCommitting = false;
        }

        public void Dispose()
        {
            current = null;
        }

        public Event[] GetLatestEvents()
        {
            // Returns a copy, so a later clear does not empty an array already handed out.
            return latestEvents.ToArray();
        }

        public void ClearLatestEvents()
        {
            latestEvents.Clear();
        }

        private class FakeAggregate : AggregateRoot
        {
            public FakeAggregate(string fixtureId) : base(fixtureId)
            {
            }

            public void QueueEvents(Event[] events)
            {
                EventDispatcher.Send(this, events.AsEnumerable());
            }
        }
    }
}
