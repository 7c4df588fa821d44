/*
 * Holds a fixture's score reliability as an event-driven aggregate. SetScoreReliability publishes
 * a ScoreReliabilityChangedEvent, and the handler registered in the constructor copies its value
 * into ScoreReliabilityType.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.ScoreReliability;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.ScoreReliability
{
    public class ScoreReliability : VolleyballAggregateRoot, IStaticAggregate
    {
        public ScoreReliabilityType ScoreReliabilityType { get; set; }
        public ScoreReliability(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<ScoreReliabilityChangedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// Unlike the challenge setters, this does not compare against the current value, so
        /// repeating the same type still publishes an event.
        /// </summary>
        public void SetScoreReliability(ScoreReliabilityType scoreReliabilityType)
        {
            PublishEvent(new ScoreReliabilityChangedEvent(scoreReliabilityType));
        }

        private void HandleEvent(ScoreReliabilityChangedEvent @event)
        {
            ScoreReliabilityType = @event.ScoreReliabilityType;
        }
    }
}
