/*
 * Keeps the latest ruleset for each fixture from RulesetUpdatedEvent and returns it as an
 * AggregatedRuleset snapshot. It derives directly from the V2 base, so it has no GetValue.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet
{
    using QuadeTra.LiveStats.Aggregation.V2;
    using Domain.Events.GameSetups;

    public class RulesetAggregator : ReadModelAggregatorBase<RulesetValue>
    {
        public RulesetAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
        }

        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            var rulesetValue = GetOrCreateAggregatedValue(@event.FixtureId);

            rulesetValue.UpdateRuleset(@event.Ruleset);
        }

        /// <summary>
        /// Before any ruleset event for the fixture, every value in the returned snapshot is 0.
        /// </summary>
        public AggregatedRuleset GetRuleset(string fixtureId)
        {
            var rulesetValue = GetOrCreateAggregatedValue(fixtureId);

            return rulesetValue.GetRuleset();
        }

        /// <summary>
        /// No work is needed here; the stored values come only from replayed ruleset events.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, RulesetValue aggregatedValue)
        {
        }

        protected override RulesetValue CreateAggregatedValue(string fixtureId)
        {
            return new RulesetValue(fixtureId);
        }
    }
}
