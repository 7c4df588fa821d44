/*
 * Adapts the shared power-play aggregator to the ice hockey compatibility model. Team details
 * events record, per fixture, which of team one and team two is home or away. When GetPowerPlays
 * is called, it asks the shared aggregator for that fixture's opportunities and flattens their
 * durations. It then rebuilds the PowerPlayValue list, tagging each duration with the stored
 * advantage. Team details should arrive before a query; otherwise power plays carry the default
 * TeamAdvantage.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay
{
    using System.Linq;
    using QuadeTra.LiveStats.Aggregation.V2;
    using Models;
    using Domain.Shared.Enums;
    using SharedAggregators.PowerPlay.Models;
    using Domain.Events.GameSetups;

    public class PowerPlayAggregator : AggregatorBase<PowerPlayValue>
    {
        private readonly SharedAggregators.PowerPlay.PowerPlayAggregator liveStatsPowerPlayAggregator;

        public PowerPlayAggregator(IEventStreamSubscriber eventStreamSubscriber, SharedAggregators.PowerPlay.PowerPlayAggregator liveStatsPowerPlayAggregator)
            : base(eventStreamSubscriber)
        {
            this.liveStatsPowerPlayAggregator = liveStatsPowerPlayAggregator;

            // Only team details are handled here; power-play data itself is pulled on demand in
            // GetPowerPlays.
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var powerPlayValue = GetOrCreateAggregatedValue(@event.FixtureId);

            powerPlayValue.UpdateTeamDetails(@event.TeamOneDetails);
            powerPlayValue.UpdateTeamDetails(@event.TeamTwoDetails);
        }

        /// <summary>
        /// The stored list is replaced on every call, so the result reflects the shared
        /// aggregator's state at call time. The returned array is a copy of that list.
        /// </summary>
        public AggregatedPowerPlay[] GetPowerPlays(string fixtureId)
        {
            var powerPlayValue = GetOrCreateAggregatedValue(fixtureId);

            var powerPlayOpportunities = liveStatsPowerPlayAggregator
                .GetPowerPlayOpportunities(fixtureId)
                .ToArray();
            
            // A single opportunity can hold several durations; each becomes its own
            // AggregatedPowerPlay.
            var powerPlayDurations = powerPlayOpportunities
                .SelectMany(x => x.Durations)
                .ToArray();

            powerPlayValue.UpdatePowerPlays(powerPlayDurations);

            return powerPlayValue.PowerPlays.ToArray();
        }

        protected override PowerPlayValue CreateAggregatedValue(string fixtureId)
        {
            return new PowerPlayValue(fixtureId);
        }

        /// <summary>
        /// Nothing extra is needed after a rebootstrap, because the power-play list is rebuilt on
        /// the next query.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PowerPlayValue aggregatedValue)
        {
        }
    }
}
