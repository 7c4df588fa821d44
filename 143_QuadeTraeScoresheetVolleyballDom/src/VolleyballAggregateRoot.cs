/*
 * Stamps each volleyball event this aggregate raises with its fixture id, aggregate id, a
 * synchronized UTC time and an aggregate type, then hands it to the event dispatcher. The explicit
 * interface members expose the base class's fixture id, transaction events and clearing of them
 * through IVolleyballAggregateRoot.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.eScoresheet.Volleyball.Domain
{
    public class VolleyballAggregateRoot : AggregateRoot<Guid>, IVolleyballAggregateRoot
    {
        public IEventBackwardsResolver EventBackwardsResolver { get; set; } = new EventBackwardsResolver();

        public VolleyballAggregateRoot(string fixtureId, Guid id) : base(fixtureId, id)
        {
        }

        public bool Deleted { get; protected set; }

        /// <summary>
        /// Subclasses can override this to change the type written onto published events; by
        /// default it is the runtime type.
        /// </summary>
        protected virtual Type GetAggregateType()
        {
            return GetType();
        }
        /// <summary>
        /// Any values the caller already set in these four fields are overwritten before dispatch.
        /// </summary>
        protected void PublishEvent(VolleyballEvent @event)
        {
            @event.FixtureId = FixtureId;
            @event.AggregateId = Id;
            @event.UtcEventTime = SynchronizedDateTime.GetUtcNow();
            @event.SetAggregateType(GetAggregateType());
            
            EventDispatcher.Send(this, @event);
        }

        string IVolleyballAggregateRoot.FixtureId => FixtureId;

        QuadeTra.LiveStats.DataContracts.Events.Event[] IVolleyballAggregateRoot.TransactionEvents => TransactionEvents;

        void IVolleyballAggregateRoot.ClearTransactionEvents() => ClearTransactionEvents(); 
    }
}
