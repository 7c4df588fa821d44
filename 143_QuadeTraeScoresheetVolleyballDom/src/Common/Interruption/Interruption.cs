/*
 * Records the interruption type set for a fixture as an event-driven aggregate. SetInterruption
 * publishes an InterruptedGameEvent, and the handler registered in the constructor copies its
 * nullable type into InterruptionType.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.Interruption;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.Interruption
{
    public class Interruption : VolleyballAggregateRoot, IStaticAggregate
    {
        public InterruptionType? InterruptionType { get; set; }
        public Interruption(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<InterruptedGameEvent>(this, HandleEvent);
        }

        /// <summary>
        /// There is no check against the current value, so each call publishes an event, even when
        /// the type is repeated or null.
        /// </summary>
        public void SetInterruption(InterruptionType? interruptionType)
        {
            PublishEvent(new InterruptedGameEvent(interruptionType));
        }

        private void HandleEvent(InterruptedGameEvent @event)
        {
            InterruptionType = @event.InterruptionType;
        }
    }
}
