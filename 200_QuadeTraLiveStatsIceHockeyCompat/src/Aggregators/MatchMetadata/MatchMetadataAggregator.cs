/*
 * Keeps one match-metadata record per fixture. Each GameDetailsUpdatedEvent replaces the stored
 * match number, external id and match id, and GetMatchMetadata hands back the current record.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata.Models;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata
{
    public class MatchMetadataAggregator : AggregatorBase<MatchMetadataValue>
    {
        public MatchMetadataAggregator(IEventStreamSubscriber eventStreamSubscriber) 
            : base(eventStreamSubscriber)
        {
            Dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// Returns null until a GameDetailsUpdatedEvent has been handled for this fixture, since a
        /// new MatchMetadataValue starts without metadata. Calling it also creates that empty value
        /// if none exists.
        /// </summary>
        public QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata.Models.MatchMetadata GetMatchMetadata(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).MatchMetadata;
        }

        protected override MatchMetadataValue CreateAggregatedValue(string fixtureId)
        {
            return new MatchMetadataValue(fixtureId);
        }

        protected override void AfterRebootstrap(string fixtureId, MatchMetadataValue aggregatedValue)
        {
            
        }

        /// <summary>
        /// Only three fields of the event's GameDetails are kept; the rest are ignored.
        /// </summary>
        private void HandleEvent(GameDetailsUpdatedEvent @event)
        {
            var matchMetadataValue = GetOrCreateAggregatedValue(@event.FixtureId);
            matchMetadataValue.UpdateMatchMetadata(@event.GameDetails.Number, @event.GameDetails.ExternalId, @event.GameDetails.MatchId);
        }
    }
}
