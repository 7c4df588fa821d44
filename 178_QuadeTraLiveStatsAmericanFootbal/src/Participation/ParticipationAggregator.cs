/*
 * Keeps, for each fixture, the player IDs that ParticipationSetEvent reports for each team, and
 * answers queries by merging them with the players IActionService reports for the same fixture and
 * team. The constructor registers the event handler with the base dispatcher. Per-fixture values
 * are created on demand through CreateAggregatedValue, and the handler and the query share them.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Participation
{
    /// <summary>
    /// This aggregator keeps track of all participated players of each team
    /// </summary>
    public class ParticipationAggregator : ReadModelAggregatorBase<ParticipationValue>, IParticipationService
    {
        private readonly IActionService _actionService;

        public ParticipationAggregator(IEventStreamSubscriber eventStreamSubscriber
            ,IActionService actionService) : base(eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(actionService,nameof(actionService));
            Dispatcher.Register<ParticipationSetEvent>(this, HandleEvent);
            _actionService = actionService; 
        }

        /// <summary>
        /// Hands the team's list to SetParticipatedPlayers on the fixture's value, creating that
        /// value on the fixture's first event.
        /// </summary>
        private void HandleEvent(ParticipationSetEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .SetParticipatedPlayers(@event.TeamId, @event.ParticipatedPlayers);
        }

        public long[] GetParticipatedPlayers(TeamId teamId, string fixtureId)
        {
            // Querying a fixture that has had no event creates a new value for it as a side
            // effect.
            var aggregated = GetOrCreateAggregatedValue(fixtureId)
                 .GetParticipatedPlayers(teamId);
            var actions = _actionService.GetParticipatedPlayers(fixtureId, teamId);
            // Players found in both the event-fed list and the action service appear only once in
            // the result.
            var distinct = aggregated.Concat(actions).Distinct().ToArray();
            return distinct;
        }

        protected override ParticipationValue CreateAggregatedValue(string fixtureId)
        {
            return new ParticipationValue(fixtureId);
        }

        protected override void AfterRebootstrap(string fixtureId, ParticipationValue aggregatedValue)
        {
            // NoOp
        }
    }
}
